/*
 * Drives the costume menu through scripted input and checks both the screen text that Run returns
 * and the saved player state. Tests first set up saved data or the culture, call Start to load the
 * scene, reach the menu with one of the two Open helpers and then feed commands such as taps,
 * swipes, keys, waits and dialog answers. A second Start within a test checks that a purchase, an
 * equipped costume or a stored date survives a fresh start.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;
using Names = GranRunCharacters.CharacterNames;

public class CostumeTests : SceneTest
{
	/// <summary>
	/// Reaches the menu the way a player does: the main menu's MoreCoinsButton opens CostumeMenu,
	/// as the main menu tests check, and the one second wait outlasts the half-second slide-out
	/// those tests time.
	/// </summary>
	string Open()
	{
		return Run("tap MoreCoinsButton", "wait 1");
	}

	/// <summary>
	/// Skips the main menu and asks the manager for the panel of the given costume, passed as its
	/// enum value.
	/// </summary>
	string Open(Names costume)
	{
		Scene.Manager.DisplayCostumePanel((int)costume);
		return Run("wait 1");
	}

	[Fact]
	public void OpeningCentresOnTheEquippedCostume()
	{
		Start();
		Scene.Characters.UnlockSkinAndSelect(Names.ZombieGran);

		// With Zombie Gran equipped, the menu opens on it rather than on the default, and the dot
		// row marks its place, with 17Dot as the last dot present.
		string screen = Open();
		Assert.Contains("NameLabel: Zombie Gran", screen);
		Assert.Contains("ButtonLabel: EQUIPPED", screen);
		Assert.Contains("02Dot=dot-filled", screen);
		Assert.Contains("17Dot=dot-empty", screen);
		Assert.DoesNotContain("18Dot", screen);
		Assert.False(Scene.CostumeMenu.PadlockSprite.gameObject.activeInHierarchy);

		// One step right is Hippy Gran, not owned, so the button offers BUY at 25,000 coins,
		// written with a thousands separator, and the padlock appears.
		screen = Run("tap RightArrowHandler", "wait 0.5");
		Assert.Contains("NameLabel: Hippy Gran", screen);
		Assert.Contains("ButtonLabel: BUY", screen);
		Assert.Contains("CoinLabel: 25,000", screen);
		Assert.True(Scene.CostumeMenu.PadlockSprite.gameObject.activeInHierarchy);
	}

	[Fact]
	public void BrowsingMovesOneCostumeAndWrapsRound()
	{
		Start();
		Open();

		// From Gran, going left wraps round to Go Karter at the far end; the NewLine after Gran
		// makes the match exact, so a longer name that starts with Gran would not pass.
		Assert.Contains("NameLabel: Go Karter", Run("tap LeftArrowHandler", "wait 0.5"));
		Assert.Contains("NameLabel: Gran" + Environment.NewLine, Run("tap RightArrowHandler", "wait 0.5"));
		Assert.Contains("NameLabel: Wonder Gran", Run("swipe Left", "wait 0.5"));
		Assert.Contains("NameLabel: Gran" + Environment.NewLine, Run("swipe Right", "wait 0.5"));
		// Two arrow presses before one wait still move just one costume, from Gran to Wonder Gran,
		// the same step a single tap or swipe makes.
		Assert.Contains("NameLabel: Wonder Gran", Run("key RightArrow", "key RightArrow", "wait 0.5"));
		Assert.Contains("NameLabel: Gran" + Environment.NewLine, Run("key LeftArrow", "wait 0.5"));
	}

	[Fact]
	public void BuyingTakesTheCoinsAndEquipsTheCostumeForGood()
	{
		// Coins are saved before Start so the scene reads them; Wonder Gran, one step right of
		// Gran, costs 15,000 here, since 20,000 less the price leaves the 5,000 asserted.
		PlayerData.Coins = 20000;
		PlayerData.SaveAll();
		Start();
		Open();

		string screen = Run("tap RightArrowHandler", "wait 0.5", "tap BuyButtonHandler");
		Assert.Equal(5000, PlayerData.Coins);
		Assert.Contains("ButtonLabel: EQUIPPED", screen);
		Assert.Contains("CoinLabel: 5,000", screen);

		// A second Start must find the purchase kept: the menu opens on Wonder Gran, it stays
		// unlocked and the coins stay at 5,000.
		Start();
		Assert.Contains("NameLabel: Wonder Gran", Open());
		Assert.False(Scene.Characters.IsCharacterLocked(Names.WonderGran));
		Assert.Equal(5000, PlayerData.Coins);
	}

	[Fact]
	public void BuyingWithTooFewCoinsTakesNothingAndBackReturnsFromMoreCoins()
	{
		// 1,000 coins cannot pay for Wonder Gran, so the buy tap leaves coins and lock as they
		// were and sends the player to MoreCoinsMenu, from which Escape goes back to CostumeMenu
		// rather than to the main menu.
		PlayerData.Coins = 1000;
		PlayerData.SaveAll();
		Start();
		Open();

		string screen = Run("tap RightArrowHandler", "wait 0.5", "tap BuyButtonHandler");
		Assert.Equal(1000, PlayerData.Coins);
		Assert.True(Scene.Characters.IsCharacterLocked(Names.WonderGran));
		Assert.Contains("menus: MoreCoinsMenu" + Environment.NewLine, screen);
		Assert.Contains("menus: CostumeMenu" + Environment.NewLine, Run("key Escape"));
	}

	[Fact]
	public void EquippingAnOwnedCostume()
	{
		Start();
		// Unlocking Wonder Gran and then switching back to the default leaves it owned but not
		// equipped, so its button reads EQUIP; the NewLine keeps EQUIPPED from matching.
		Scene.Characters.UnlockSkinAndSelect(Names.WonderGran);
		Scene.Characters.UpdateSkinForSelectedPrefab(Names.DefaultGran);
		Open();

		Assert.Contains("ButtonLabel: EQUIP" + Environment.NewLine, Run("tap RightArrowHandler", "wait 0.5"));
		Assert.Contains("ButtonLabel: EQUIPPED", Run("tap BuyButtonHandler"));
		Assert.Equal(2, PlayerData.SkinSelected);
	}

	[Theory]
	[InlineData(Names.Xmas, "CHRISTMAS")]
	[InlineData(Names.Cupid, "VALENTINES")]
	[InlineData(Names.EasterBunny, "EASTER")]
	public void SeasonalCostumesCanNoLongerBeEarned(Names costume, string season)
	{
		CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
		Start();

		// A seasonal costume shows UNLOCK and a come-back message naming its season, but trying to
		// unlock it only opens a box and leaves it locked.
		string screen = Open(costume);
		Assert.Contains("ButtonLabel: UNLOCK", screen);
		Assert.Contains("COME BACK NEXT " + season, screen);
		Assert.Contains("box: Special Costume: This costume is no longer available to earn!", Run("tap BuyButtonHandler"));
		Assert.True(Scene.Characters.IsCharacterLocked(costume));

		// After the device's region changes, the date stored by the first try still reads.
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Start();
		Open(costume);
		Assert.Contains("box: Special Costume: This costume is no longer available to earn!", Run("answer YES", "tap BuyButtonHandler"));
	}

	[Fact]
	public void TheFootballerIsBoughtThroughBilling()
	{
		Start();
		Open(Names.Footballer);

		// The Footballer is sold through billing: the request is logged to Debug.Lines and the
		// costume stays locked until the purchase is delivered, which unlocks it and sets the
		// completed days to the full DayPromoData.NumberOfDays.
		Run("tap BuyButtonHandler", "wait 1");
		Assert.Contains("Billing: purchase of Football7Days requested; not paid", Debug.Lines);
		Assert.True(Scene.Characters.IsCharacterLocked(Names.Footballer));

		AVInAppUnity.Instance.DeliverPurchase(AVInAppUnity.Football7DaysPurchase);
		Assert.False(Scene.Characters.IsCharacterLocked(Names.Footballer));
		Assert.True(MenuCostume.HasFootballer());
		Assert.Equal(DayPromoData.NumberOfDays, Scene.FootballDaysData.NumberDaysCompleted);
	}

	[Theory]
	[InlineData(Names.Dino, "MoreCoinsMenu")]
	[InlineData(Names.Panda, "PromotionMenu")]
	public void PackAndPromotionCostumesOpenTheirMenus(Names costume, string menu)
	{
		Start();
		Open(costume);

		// Tapping buy on these costumes moves to another menu, the Dino to MoreCoinsMenu and the
		// Panda to PromotionMenu.
		Assert.Contains("menus: " + menu + Environment.NewLine, Run("tap BuyButtonHandler"));
	}

	[Theory]
	[InlineData("tap BackButtonHandler")]
	[InlineData("key Escape")]
	public void BackReturnsToTheMainMenu(string back)
	{
		Start();
		Open();

		// Both the back button and the Escape key lead back, and after one second the menus line
		// reads exactly MainMenu.
		Assert.Contains("menus: MainMenu" + Environment.NewLine, Run(back, "wait 1"));
	}
}
