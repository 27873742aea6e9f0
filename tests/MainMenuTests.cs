/*
 * Checks the main menu: what it shows on start, its alert badges, quitting with Back, the logo
 * wobble, the timing of its buttons, the What's New check and the prompt wording without a
 * touchscreen. Saved flags, sale days and platform settings are set before Start so the scene
 * reads them as it loads; Run then feeds input and returns the screen text that the assertions
 * search.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest
{
	[Fact]
	public void StartsOnTheMainMenuWithTheExpiredPromotionsHidden()
	{
		// A saved mission tag lights the mission badge, and an empty sale-day list keeps the store
		// badge off whatever the weekday.
		PlayerData.ShowingNewMissionTag = true;
		PlayerData.SaveAll();
		SaleManager.SaleDays = new DayOfWeek[0];
		Start();

		string screen = Run();
		Assert.Contains("menus: MainMenu" + Environment.NewLine, screen);
		Assert.False(Scene.MainMenu.CupidButtonParentObject.activeInHierarchy);
		Assert.False(Scene.MainMenu.EasterButtonParentObject.activeInHierarchy);
		Assert.False(Scene.MainMenu.FootballerButtonParentObject.activeInHierarchy);
		Assert.True(Scene.MainMenu.MissionAlert.gameObject.activeInHierarchy);
		Assert.False(Scene.MainMenu.DailyTaskAlert.gameObject.activeInHierarchy);
		Assert.False(Scene.MainMenu.StoreAlert.gameObject.activeInHierarchy);
		Assert.Contains("TapToPlayLabel: TAP SCREEN TO PLAY!", screen);
	}

	[Fact]
	public void AlertsFollowTheSaleDayAndTheDailyTask()
	{
		// Making today a sale day lights the store badge and the saved daily-task flag lights its
		// badge, while the mission badge, with no flag saved, stays off.
		SaleManager.SaleDays = new[] { DateTime.Now.DayOfWeek };
		PlayerData.ShowingNewDailyMissionTag = true;
		PlayerData.SaveAll();
		Start();

		Assert.True(Scene.MainMenu.StoreAlert.gameObject.activeInHierarchy);
		Assert.True(Scene.MainMenu.DailyTaskAlert.gameObject.activeInHierarchy);
		Assert.False(Scene.MainMenu.MissionAlert.gameObject.activeInHierarchy);
	}

	[Fact]
	public void BackAsksBeforeQuittingAndSavesFirst()
	{
		Start();
		// Coins change after Start, so finding 300 in the file right after Escape shows the save
		// happens when the quit box opens, before any answer; the key is stored scrambled, so the
		// test builds it with the same AVUtility function.
		PlayerData.Coins = 300;

		string screen = Run("key Escape");
		Assert.Contains("box: Are You Sure?", screen);
		Assert.Contains(AVUtility.ScrambleStringFlip("Coins") + "\":300", File.ReadAllText(Path.Combine(PrefsFolder, "playerprefs.json")));

		screen = Run("answer NO", "wait 1");
		Assert.Contains("menus: MainMenu" + Environment.NewLine, screen);
		Assert.False(Application.HasQuit);

		// Quitting is delayed: 0.2 s after YES the application still runs, and by 0.5 s it has
		// quit and no menu is listed.
		Run("key Escape", "answer YES", "wait 0.2");
		Assert.False(Application.HasQuit);
		screen = Run("wait 0.3");
		Assert.True(Application.HasQuit);
		Assert.Contains("menus: " + Environment.NewLine, screen);
	}

	[Fact]
	public void TappingTheLogoReplaysTheWobble()
	{
		Start();
		TweenScale wobble = Scene.MainMenu.wobbleTween;

		// 0.25 s after a tap the wobble runs with the logo scaled past 1.05; by 0.75 s it has
		// ended and switched itself off, and a new tap restarts it from a factor near zero.
		Run("tap LogoButtonHandler", "wait 0.25");
		Assert.True(wobble.enabled);
		Assert.True(wobble.transform.localScale.x > 1.05f);
		Run("wait 0.5");
		Assert.False(wobble.enabled);
		Run("tap LogoButtonHandler");
		Assert.True(wobble.enabled);
		Assert.True(wobble.factor < 0.1f);
	}

	[Theory]
	[InlineData("StoreButton", "StoreMenu")]
	[InlineData("OptionsButton", "OptionsMenu")]
	[InlineData("DailyTaskButton", "DailyTaskMenu")]
	[InlineData("MoreCoinsButton", "CostumeMenu")]
	[InlineData("MissionsButton", "MissionsMenu")]
	[InlineData("Xmas12DaysButtonHandler", "Xmas12DaysMenu")]
	public void EachButtonSlidesTheMenuOutAndOpensItsMenu(string button, string menu)
	{
		Start();

		// The StoreButton tap, given before the slide-out ends, must not take over: after 0.2 s
		// the main menu is still listed, and after 0.5 s the first button's menu is, with two
		// entries in Menus.
		string screen = Run("tap " + button, "tap StoreButton", "wait 0.2");
		Assert.Contains("menus: MainMenu" + Environment.NewLine, screen);
		screen = Run("wait 0.3");
		Assert.Contains("menus: " + menu + Environment.NewLine, screen);
		Assert.Equal(2, Scene.Manager.Menus.Length);
	}

	[Theory]
	[InlineData("2.0", true)]
	[InlineData(GameConstants.VersionNumber, false)]
	[InlineData("", false)]
	public void WhatsNewOpensOnceForANewVersion(string serverVersion, bool opens)
	{
		Start();
		// The server version is set after Start; "2.0" counts as new and makes WhatsNewMenu what
		// Menus[0] shows once the store is popped, while the current version or an empty string
		// does not, and the second store visit checks it does not come back.
		Scene.MainMenu.whatNew.versionCode = serverVersion;

		Run("tap StoreButton", "wait 1");
		Scene.Manager.PopMenu();
		Assert.Equal(opens ? "WhatsNewMenu" : "MainMenu", Scene.Manager.Menus[0].name);
		if (opens) Scene.Manager.PopMenu();
		Run("tap StoreButton", "wait 1");
		Scene.Manager.PopMenu();
		Assert.Equal("MainMenu", Scene.Manager.Menus[0].name);
	}

	[Fact]
	public void WithoutATouchscreenTheLabelSaysPress()
	{
		// With no touchscreen the start prompt says PRESS instead of TAP.
		AVApplication.Touchscreen = false;
		Start();

		Assert.Contains("TapToPlayLabel: PRESS SCREEN TO PLAY!", Run());
	}
}
