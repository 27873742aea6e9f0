/*
 * Covers the costume promotion popup, the seasonal info popup and the day counters of the seasonal
 * events. OpenPromotion saves a coin balance, rebuilds the scene and pushes the promotion menu.
 * The other tests start the scene and call the manager's display methods directly. Each test
 * checks the resulting coins, unlocks, selected skin or menu stack.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;
using Names = GranRunCharacters.CharacterNames;

public class PromotionTests : SceneTest
{
	string OpenPromotion(int coins)
	{
		PlayerData.Coins = coins;
		// Saved so that the scene rebuilt by Start() begins with this many coins.
		PlayerData.SaveAll();
		Start();
		Scene.Manager.DisplayPromotionMenu();
		return Run("wait 1");
	}

	[Fact]
	public void BuyingThePromotionCostumeSwitchesToEquip()
	{
		string screen = OpenPromotion(60000);
		Assert.Contains("characterPrice: 50,000", screen);
		Assert.True(Scene.PromotionMenu.coinButton.activeInHierarchy);
		Assert.False(Scene.PromotionMenu.equipButton.activeInHierarchy);

		screen = Run("tap ButtonBuyCharacter");
		// 60,000 - 50,000 leaves 10,000, and the popup stays open with the equip button in place
		// of buy.
		Assert.Equal(10000, PlayerData.Coins);
		Assert.False(Scene.Characters.IsCharacterLocked(Names.Panda));
		Assert.Equal((int)Names.Panda + 1, PlayerData.SkinSelected);
		Assert.False(Scene.PromotionMenu.coinButton.activeInHierarchy);
		Assert.True(Scene.PromotionMenu.equipButton.activeInHierarchy);
		Assert.Contains("menus: PromotionMenu" + Environment.NewLine, screen);
	}

	[Fact]
	public void BuyingWithTooFewCoinsChangesNothing()
	{
		// 100 coins is below the 50,000 price, so the buy tap changes nothing.
		OpenPromotion(100);

		Run("tap ButtonBuyCharacter");
		Assert.Equal(100, PlayerData.Coins);
		Assert.True(Scene.Characters.IsCharacterLocked(Names.Panda));
		Assert.True(Scene.PromotionMenu.coinButton.activeSelf);
	}

	[Fact]
	public void EquipLaterAndBackCloseThePopup()
	{
		OpenPromotion(0);
		Scene.Characters.UnlockSkinAndSelect(Names.Panda);
		// Panda is owned but the default character is selected, so equipping has a visible effect.
		Scene.Characters.UpdateSkinForSelectedPrefab(Names.DefaultGran);
		// The popup is popped and shown again, so it opens in its owned state with the equip
		// button.
		Scene.Manager.PopMenu();
		Scene.Manager.DisplayPromotionMenu();

		Assert.True(Scene.PromotionMenu.equipButton.activeInHierarchy);
		// Equip selects Panda and closes the popup back to the main menu.
		Assert.Contains("menus: MainMenu" + Environment.NewLine, Run("tap ButtonBuyCharacter", "wait 1"));
		Assert.Equal((int)Names.Panda + 1, PlayerData.SkinSelected);

		Scene.Manager.DisplayPromotionMenu();
		Assert.Contains("menus: MainMenu" + Environment.NewLine, Run("tap ButtonLater", "wait 1"));

		Scene.Manager.DisplayPromotionMenu();
		Assert.Contains("menus: MainMenu" + Environment.NewLine, Run("key Escape", "wait 1"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ThePromotionButtonGivesTheCostumeOnlyWithThePartnerApp(bool installed)
	{
		// With the partner app installed, the button unlocks the costume; otherwise it opens the
		// partner app's store page. In either case the popup closes.
		if (installed) AVAndroidInterface.AppUtility.InstalledApps.Add("com.example.partner");
		OpenPromotion(0);

		string screen = Run("tap ButtonPromotionButton", "wait 1");
		Assert.Equal(installed, !Scene.Characters.IsCharacterLocked(Names.Panda));
		Assert.Equal(installed ? new string[0] : new[] { "market://details?id=com.example.partner" }, Application.OpenedURLs);
		Assert.Contains("menus: MainMenu" + Environment.NewLine, screen);
	}

	[Theory]
	[InlineData(true, "menus: EasterMenu")]
	[InlineData(false, "NameLabel: Wonder Gran")]
	public void TheInfoPopupMarksItselfSeenAndItsStoreButtonOpensTheOffer(bool bunny, string shown)
	{
		Start();
		Scene.EasterBunnyInfoMenu.shouldShowBunnyInfo = bunny;
		Scene.Manager.DisplayEasterBunnyInfoMenu();
		// Displaying the popup saves it as seen at once, before any tap.
		Assert.Equal(1, PlayerPrefs.GetInt("EasterBunnyPopup"));

		string screen = Run("tap ButtonStore", "wait 1");
		Assert.Contains(shown + Environment.NewLine, screen);
		// The store button pushes its target (the Easter menu, or the costume menu naming Wonder
		// Gran) over the main menu, leaving two menus.
		Assert.Equal(2, Scene.Manager.Menus.Length);
	}

	[Theory]
	[InlineData("tap ButtonLater")]
	[InlineData("key Escape")]
	public void LaterAndBackCloseTheInfoPopup(string command)
	{
		Start();
		Scene.Manager.DisplayEasterBunnyInfoMenu();

		Assert.Contains("menus: MainMenu" + Environment.NewLine, Run(command, "wait 1"));
		Assert.Single(Scene.Manager.Menus);
	}

	[Fact]
	public void TheDaysLeftLabelsCountDownFromSeven()
	{
		PlayerData.SetIntSecure("CupidDaysCompleted", 3);
		PlayerData.SetIntSecure("FootballDaysCompleted", 6);
		PlayerData.SetIntSecure("EasterBunnyDaysCompleted", 7);
		PlayerData.SaveAll();
		Start();

		// Days left is 7 minus days completed: 3 gives 4 and 6 gives 1.
		Assert.Equal("4", Scene.MainMenu.CupidDaysRemainingLabel.text);
		Assert.Equal("1", Scene.MainMenu.FootballerDaysRemainingLabel.text);
		// At 7 completed days the label is blank rather than "0".
		Assert.Equal(string.Empty, Scene.MainMenu.EasterDaysRemainingLabel.text);
	}

	[Fact]
	public void ADayIsCompletedOnceADateAndAPurchaseCompletesThemAll()
	{
		// The device's region changes between the two sessions; the saved dates still read.
		CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
		Start();
		CupidDaysData.LoadData();
		Assert.True(CupidDaysData.CheckNumberOfDaysCompleted());
		// The first check on a date completes a day; a second check on the same date does not.
		Assert.False(CupidDaysData.CheckNumberOfDaysCompleted());
		CupidDaysData.SaveData();
		Scene.FootballDaysData.LoadData();
		// A purchase completes every day of the event: 7 for the football event and 12 for the
		// Christmas event, as read back below.
		Scene.FootballDaysData.PurchaseMade();
		Scene.FootballDaysData.SaveData();
		XmasDaysData.LoadData();
		XmasDaysData.PurchaseMade();
		XmasDaysData.SaveData();

		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Start();
		CupidDaysData.LoadData();
		Assert.Equal(1, CupidDaysData.NumberDaysCompleted);
		// After the restart in another culture, the saved date still reads as today, so no second
		// day is counted.
		Assert.False(CupidDaysData.CheckNumberOfDaysCompleted());
		Scene.FootballDaysData.LoadData();
		Assert.Equal(7, Scene.FootballDaysData.NumberDaysCompleted);
		Assert.False(Scene.FootballDaysData.CheckNumberOfDaysCompleted());
		XmasDaysData.LoadData();
		Assert.Equal(12, XmasDaysData.NumberDaysCompleted);
	}
}
