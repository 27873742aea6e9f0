/*
 * Exercises the mystery box menu: ShowBox seeds the saved box counter, builds the scene and opens
 * the menu directly, NextPrize rewrites the sheet's initial rows so the next prize is known, and
 * Open taps the token button and then the screen. The sheet parses five initial rows. Box counts
 * below five take their prize from those rows in order and advance the counter. From five on, a
 * tier is drawn by boxChances and then a row by that tier's chances, and the counter stays put.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MysteryBoxTests : SceneTest
{
	/// <summary>Starts the program and shows the box through its own Show(), as nothing opens it.</summary>
	MenuMysteryBox ShowBox(int boxesOpened = 0)
	{
		// Saved before Start() so the menu built there begins at this box count.
		PlayerPrefs.SetInt("CurrentMysteryBox", boxesOpened);
		PlayerPrefs.Save();
		Start();
		Scene.MysteryBoxMenu.Show();
		Run("wait 1");
		return Scene.MysteryBoxMenu;
	}

	/// <summary>Makes the next box give this prize: the sheet's first boxes hold only this row.</summary>
	static void NextPrize(MenuMysteryBox box, MenuMysteryBox.RewardType type, int value, int characterID)
	{
		// All three lists are replaced together, so index 0, which the first box reads, has a
		// type, a value and a character.
		box.mysterySheet.initalObjectType = new List<int> { (int)type };
		box.mysterySheet.initalObjectValue = new List<int> { value };
		box.mysterySheet.initalCharacterIDs = new List<int> { characterID };
	}

	string Open()
	{
		Run("tap tokenButton");
		// After the token tap, a press anywhere (the origin here) opens the ball at once, so 0.1 s
		// is enough for the reward to show.
		Input.MouseDown(Vector3.zero);
		return Run("wait 0.1");
	}

	[Fact]
	public void TheTokenButtonPlaysTheBallAndATapGivesTheFirstBoxPrize()
	{
		MenuMysteryBox box = ShowBox();
		Assert.Equal("Idle", box.ballObject.playing);

		Run("tap tokenButton", "wait 1");
		Assert.Equal("Play", box.ballObject.playing);
		// The reward stays hidden while the ball plays, until the player taps.
		Assert.False(box.rewardLabel.gameObject.activeInHierarchy);

		Input.MouseDown(Vector3.zero);
		string screen = Run("wait 0.1");
		Assert.Contains("rewardLabel: 500x Coins", screen);
		Assert.Contains("closeScreen", screen);
		Assert.Equal(500, PlayerData.Coins);
		// The first box is one of the initial rows, so the counter moves from 0 to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentMysteryBox"));
	}

	[Fact]
	public void ThePrizeTablesParseFully()
	{
		MysterySpreadsheet sheet = ShowBox().mysterySheet;
		Assert.Equal(new[] { 0, 2, 1, 3, 5 }, sheet.initalObjectType);
		// The four tier chances add up to 100: 60 + 25 + 12 + 3.
		Assert.Equal(new[] { 60, 25, 12, 3 }, sheet.boxChances);
		Assert.Equal(new[] { 6, 6, 6, 4 }, new[] { sheet.commonObjectType.Count, sheet.uncommonObjectType.Count, sheet.rareObjectType.Count, sheet.jackPotObjectType.Count });
		// A failed parse would log a line starting "Can't Parse"; none may appear.
		Assert.DoesNotContain(Debug.Lines, l => l.StartsWith("Can't Parse"));
	}

	[Fact]
	public void AfterTheFirstBoxesATierAndARowAreDrawnByChance()
	{
		// Five boxes opened puts the count past the five initial rows, so the chance draw is used.
		MenuMysteryBox box = ShowBox(5);
		box.mysterySheet.boxChances = new List<int> { 0, 0, 0, 1 };
		// Only the jackpot tier has weight, and within it only row 1, so the draw always lands on
		// that row (10 gems).
		box.mysterySheet.jackPotObjectChance = new List<int> { 0, 1, 0, 0 };

		// No tap is made here: the reward is still hidden 6.7 s after the token tap and appears by
		// 6.9 s, as the animation plays through on its own.
		Assert.DoesNotContain("rewardLabel", Run("tap tokenButton", "wait 6.7"));
		Assert.Contains("rewardLabel: 10x Gems", Run("wait 0.2"));
		Assert.Equal(10, PlayerData.Gems);
		// Past the initial rows the counter is not advanced.
		Assert.Equal(5, PlayerPrefs.GetInt("CurrentMysteryBox"));
	}

	[Theory]
	[InlineData(MenuMysteryBox.RewardType.Coins, 250, "250x Coins")]
	[InlineData(MenuMysteryBox.RewardType.Gems, 1, "1x Gem")]
	[InlineData(MenuMysteryBox.RewardType.Resurrections, 2, "2x Resurrections")]
	[InlineData(MenuMysteryBox.RewardType.DoubleJump, 3, "3x Double Jumps")]
	[InlineData(MenuMysteryBox.RewardType.Boost, 4, "4x Boosts")]
	[InlineData(MenuMysteryBox.RewardType.SuperBoost, 5, "5x Super Boosts")]
	[InlineData(MenuMysteryBox.RewardType.SuperResurrections, 6, "6x Super Resurrections")]
	public void ThePrizeIsAddedToThePlayersDataAndSaved(MenuMysteryBox.RewardType type, int value, string label)
	{
		MenuMysteryBox box = ShowBox();
		NextPrize(box, type, value, 0);
		// The label is singular for a single gem ("1x Gem") and plural for every other case
		// listed.
		Assert.Contains("rewardLabel: " + label + Environment.NewLine, Open());
		Assert.True(box.rewardObject[(int)type].activeInHierarchy);

		Engine.Reset();
		// The array is indexed by the reward type's value. Slot 1 is a zero filler, because none
		// of the types listed uses it.
		int[] saved = { PlayerData.Coins, 0, PlayerData.Gems, PlayerData.Resurrection, PlayerData.DoubleJump, PlayerData.Boost, PlayerData.SuperBoost, PlayerData.SuperResurrection };
		Assert.Equal(value, saved[(int)type]);
	}

	[Theory]
	[InlineData(1, 0, 5, "5x Zappers", "Collect 20 More to Unlock \nAlien", false)]
	[InlineData(4, 190, 10, "10x Wheels", "Go Karter Unlocked!", true)]
	public void ACharacterTokenCountsTowardsItsCharacter(int id, int saved, int value, string label, string collectable, bool unlocked)
	{
		// For id 1, 0 + 5 tokens leaves 20 more to collect according to the label. For id 4, 190 +
		// 10 = 200 unlocks the character.
		PlayerData.SetCharacterTokenUnlocked("CharacterToken" + id, saved);
		MenuMysteryBox box = ShowBox();
		NextPrize(box, MenuMysteryBox.RewardType.Characters, value, id);
		Assert.Contains("rewardLabel: " + label + Environment.NewLine, Open());

		// characterTypes and characterTokenObjects are both indexed from 0, so id 1 maps to slot
		// 0.
		GranRunCharacters.CharacterNames character = MenuMysteryBox.characterTypes[id - 1];
		Assert.Equal(collectable, box.collectableLabel.text);
		Assert.True(box.characterTokenObjects[id - 1].activeInHierarchy);
		Assert.Equal(saved + value, PlayerData.GetCharacterTokenUnlocked("CharacterToken" + id));
		Assert.Equal(!unlocked, Scene.Characters.IsCharacterLocked(character));
		// The saved skin is the character's value plus 1, while the costume menu holds the bare
		// value.
		Assert.Equal(unlocked, PlayerData.SkinSelected == (int)character + 1);
		Assert.Equal(unlocked, Scene.CostumeMenu.CurrentSelectedSkin == (int)character);
	}

	[Fact]
	public void ATokenForAnOwnedCharacterBecomesCoins()
	{
		// The character behind token id 2 is marked as owned, so its tokens are paid out as coins
		// instead.
		PlayerData.SetIntSecure("CharacterUnlocked" + GranRunCharacters.CharacterNames.JudoGirl, 1);
		MenuMysteryBox box = ShowBox();
		NextPrize(box, MenuMysteryBox.RewardType.Characters, 5, 2);

		Assert.Contains("rewardLabel: 1000x Coins", Open());
		Assert.Equal(1000, PlayerData.Coins);
		Assert.Equal(0, PlayerData.GetCharacterTokenUnlocked("CharacterToken2"));
		Assert.False(box.characterTokenObjects[1].activeInHierarchy);
		// The coins reward object is shown in place of the character's token object.
		Assert.True(box.rewardObject[0].activeInHierarchy);
	}

	[Fact]
	public void ClosingStartsTheNextBoughtBoxThenPopsTheManagersMenu()
	{
		MenuMysteryBox box = ShowBox();
		// Two bought boxes: closing the first starts the next ball on FastPlay, with the token
		// button and the label hidden.
		box.boughtAmount = 2;
		Open();

		string screen = Run("tap closeScreen");
		Assert.Equal("FastPlay", box.ballObject.playing);
		Assert.DoesNotContain("tokenButton", screen);
		Assert.DoesNotContain("rewardLabel", screen);
		// The second box reads initial row 1, whose type is Gems.
		Assert.Contains("rewardLabel: 1x Gem" + Environment.NewLine, Run("wait 2.1"));

		screen = Run("tap closeScreen");
		Assert.Equal(1, box.boughtAmount);
		// Closing the last box pops the menu. With no menu left, the application has quit.
		Assert.Contains("menus: " + Environment.NewLine, screen);
		Assert.True(Application.HasQuit);
	}

	[Theory]
	[InlineData(0, "Ball 1", null, true)]
	[InlineData(1, null, null, false)]
	[InlineData(2, null, "BallOpen 1", false)]
	public void StartNextAnimationPlaysTheChosenObject(int id, string ballClip, string surpriseClip, bool ballShown)
	{
		StartNextAnimation anim = new GameObject("Anim").AddComponent<StartNextAnimation>();
		// Each animator gets a sprite and starts inactive, so that the test sees StartAnimation
		// turn on only the chosen one.
		foreach (Animator a in new[] { anim.ballObject, anim.tokenObject, anim.ballSurpriseObject })
		{
			a.gameObject.AddComponent<UISprite>();
			a.gameObject.SetActive(false);
		}
		bool completed = false;
		anim.completeAnim += (s, e) => completed = true;

		anim.StartAnimation(id);
		Assert.Equal(ballClip, anim.ballObject.playing);
		Assert.Equal(surpriseClip, anim.ballSurpriseObject.playing);
		Assert.Equal(ballShown, anim.ballObject.gameObject.activeSelf && anim.ballObject.GetComponent<UISprite>().enabled);
		Assert.Equal(!ballShown, anim.ballSurpriseObject.gameObject.activeSelf);
		// Only the animator matching the id is enabled. Id 1 (the token) plays no clip on either
		// the ball or the surprise object.
		Assert.Equal(new[] { id == 0, id == 1, id == 2 }, new[] { anim.ballObject.enabled, anim.tokenObject.enabled, anim.ballSurpriseObject.enabled });

		anim.StopAnimation(id);
		// StopAnimation raises completeAnim and turns the ball's sprite off.
		Assert.True(completed);
		Assert.False(anim.ballObject.GetComponent<UISprite>().enabled);
	}
}
