/*
 * Drives the main menu's missions and achievements screens by typed commands and checks game
 * state, saved progress and the screen text that comes back. Each test seeds the saved data before
 * Start() so that the freshly built scene loads it, taps buttons by object name, and waits a
 * second so a sliding tab finishes before the screen is read.
 */
using System;
using UnityEngine;
using Xunit;

public class MissionsTests : SceneTest
{
	[Theory]
	[InlineData("tap ScreenButton")]
	[InlineData("tap MissionsButton", "wait 1", "tap PlayButton")]
	public void PlayHidesTheMenusAndStartsARun(params string[] commands)
	{
		Start();
		// A nonzero score before the run, so the later check of 0 shows that starting a run resets
		// it.
		GameData.Score = 99;

		string screen = Run(commands);
		// Right after the tap the run has not begun yet; it begins only after the following second
		// of frames.
		Assert.False(GameData.Playing);
		screen = Run("wait 1");
		Assert.True(GameData.Playing);
		Assert.Equal(0, GameData.Score);
		Assert.Contains("New run started", Debug.Lines);
		// An empty menus line means that no menu is left on the manager's stack once the run
		// starts.
		Assert.Contains("menus: " + Environment.NewLine, screen);
	}

	[Fact]
	public void TheMissionsMenuShowsTheTotalsAndClearsTheNewMissionAlert()
	{
		AchievementData.Achievements[0].Progress = 1;
		AchievementData.Achievements[1].Progress = 50;
		Mission.CurrentMissionIndex = 3;
		PlayerData.ShowingNewMissionTag = true;
		// Saved before Start() so that the scene built there reads these values. The labels below
		// then show 2 achievements, mission 3 and a multiplier of x5.
		PlayerData.SaveAll();
		Start();
		// The alert shows because the tag was saved as true. Visiting the missions menu and
		// backing out must clear it.
		Assert.True(Scene.MainMenu.MissionAlert.gameObject.activeInHierarchy);

		string screen = Run("tap MissionsButton", "wait 1");
		Assert.Contains("AchievementsLabel: 2", screen);
		Assert.Contains("MissionLabel: 3", screen);
		Assert.Contains("TotalMultiplierLabel: x5", screen);

		screen = Run("tap BackButton", "wait 1");
		Assert.Contains("menus: MainMenu" + Environment.NewLine, screen);
		Assert.False(Scene.MainMenu.MissionAlert.gameObject.activeInHierarchy);
	}

	[Fact]
	public void WhileTheTabsSlideTheButtonsDoNothing()
	{
		Start();
		Run("tap MissionsButton", "wait 1");

		// These four taps come with no waits, so the last three land while the achievements tab is
		// still sliding in. Only the first takes effect: no run starts, and a later Back returns
		// to the missions menu.
		string screen = Run("tap AchievementsButton", "tap BackButton", "tap PlayButton", "wait 1");
		Assert.Contains("menus: AchievementsMenu" + Environment.NewLine, screen);
		Assert.False(GameData.Playing);
		Assert.Contains("menus: MissionsMenu" + Environment.NewLine, Run("tap BackButton", "wait 1"));
	}

	[Fact]
	public void TheAchievementsMenuShowsTheFiguresAndProgress()
	{
		PlayerData.BestScore = 12345;
		PlayerData.MostCoins = 678;
		PlayerData.FurthestDistance = 2500;
		PlayerData.TotalCoins = 45000;
		PlayerData.TotalDistance = 123456;
		AchievementData.Achievements[2].Progress = 1000;
		AchievementData.Achievements[3].Progress = 49999;
		// Distances get an "m" suffix, and every figure gets thousands separators.
		PlayerData.SaveAll();
		Start();

		string screen = Run("tap MissionsButton", "wait 1", "tap AchievementsButton", "wait 1");
		Assert.Contains("BestScore: 12,345", screen);
		Assert.Contains("MostCoins: 678", screen);
		Assert.Contains("FarthestDistance: 2,500m", screen);
		Assert.Contains("TotalCoins: 45,000", screen);
		Assert.Contains("TotalDistance: 123,456m", screen);
		Assert.Equal("achievement-icon2", Scene.AchievementsMenu.Achievements[2].Icon.spriteName);
		// Entry 3, at 49,999 progress, stays on the disabled sprite, while entry 2 at 1,000 shows
		// its own icon.
		Assert.Equal("achievement-icon-disabled", Scene.AchievementsMenu.Achievements[3].Icon.spriteName);
		Assert.Contains("Title: Pocket Money", screen);
		// The leaderboard button stays hidden because the base fixture clears
		// CompileForAmazonAppStore before each test.
		Assert.False(Scene.AchievementsMenu.GameCenterButton.gameObject.activeInHierarchy);
	}

	[Fact]
	public void TheAmazonBuildShowsTheLeaderboardButton()
	{
		// Set before Start() so that the menus are built for this build flag.
		GameConstants.CompileForAmazonAppStore = true;
		Start();

		string screen = Run("tap MissionsButton", "wait 1", "tap AchievementsButton", "wait 1");
		Assert.Contains("GameCenterButton", screen);
		// With the flag on, the button's pressed sprite is swapped as well as the button being
		// shown.
		Assert.Equal("button-gamecircle-press", Scene.AchievementsMenu.GameCenterButton.GetComponent<UIImageButton>().pressedSprite);
		Run("tap GameCenterButton");
		Assert.Contains("Game centre: leaderboards shown", Debug.Lines);
	}
}
