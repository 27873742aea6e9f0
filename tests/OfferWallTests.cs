/*
 * Tests the offer wall, which is shown by calling Show() directly, and the exchange product
 * results. Rows are read in table order and tiles are tapped by their info text. House ads go into
 * the ad manager's slots, keyed "OfferWallAd" plus a number. Server is static and shared by every
 * test, so each test that changes an offer does so under a lock and restores it in finally. Paid
 * or taken offers must vanish from the wall and stay gone after a restart, because their state is
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The offer wall, opened through its own Show() (nothing in the program opens it), its offer
/// server, and the GetJar exchange.
/// </summary>
public class OfferWallTests : SceneTest
{
	/// <summary>
	/// The store address that the featured offer's click resolves to; the featured test expects
	/// only this address to be opened.
	/// </summary>
	const string Redirect = "market://details?id=com.example.spacepuzzle";

	MenuOfferWall Wall { get { return Scene.OfferWallMenu; } }

	/// <summary>The table's rows top first, as UITable lays them out.</summary>
	List<Transform> Rows()
	{
		// Inactive rows are skipped, so offers that were taken or filtered out are missing from
		// Tiles().
		return Wall.ScrollTable.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderBy(t => t.name, StringComparer.Ordinal).ToList();
	}

	/// <summary>The wall's tiles top first, each as "info amount".</summary>
	string[] Tiles()
	{
		return Rows().Select(t => t.GetComponent<OfferWallSlot>()).Select(s => s.lbl_Info.text + " " + s.lbl_RewardAmount.text).ToArray();
	}

	/// <summary>The tile object whose info is this, to tap.</summary>
	string Tile(string info)
	{
		return Rows().First(t => t.GetComponent<OfferWallSlot>().lbl_Info.text == info).name;
	}

	void Open()
	{
		Start();
		Wall.Show();
		Run("wait 1");
	}

	static void HouseAd(int slot, string ad)
	{
		// The ad text is split on '#', and the second and third fields become the tile's info and
		// amount. So "Ad One#Get it#200#..." reads "Get it 200", and a non-numeric amount like "x"
		// shows 50.
		AVHouseAdManager.Manager.Slots["OfferWallAd" + slot] = new AVHouseAd { adURL = ad };
	}

	[Theory]
	[InlineData(13, "Share! 500")]
	[InlineData(1, null)]
	public void OpeningListsTheOffers(int hoursSinceTweet, string share)
	{
		// The tweet time is saved in invariant form. At 13 hours ago the Share tile (500) appears;
		// at 1 hour ago it does not.
		PlayerData.TwitterTweetTime = DateTime.Now.AddHours(-hoursSinceTweet).ToString(CultureInfo.InvariantCulture);
		// This key, built from ad two's address, marks that ad as already paid, so its "Taken"
		// tile is left out.
		PlayerPrefs.SetInt("harwpkhttp://ads.example/2", 1);
		PlayerData.SaveAll();
		HouseAd(1, "Ad One#Get it#200#http://ads.example/1");
		HouseAd(2, "Ad Two#Taken#300#http://ads.example/2");
		HouseAd(3, "Ad Three#No reward set#x#http://ads.example/3");
		// A ready video adds the free random reward tile, which comes last.
		AVAdvertisingManager.Instance.VideoReady = true;
		// The featured offer pays in gems for this opening only; finally puts coins back for the
		// other tests.
		lock (Server.Offers) Server.Offers[0].Currency = "gems";
		try
		{
			Open();
		}
		finally
		{
			lock (Server.Offers) Server.Offers[0].Currency = "coins";
		}

		string[] expected = { "Get it 200", "No reward set 50", share, "Follow Us! 1,000", "Like us on Facebook 1,000", "Install and open the game 250", "Get a random reward! FREE" };
		Assert.Equal(expected.Where(t => t != null), Tiles());
		// The featured offer is the second-to-last row, just before the random reward tile.
		OfferWallSlot featured = Rows()[expected.Count(t => t != null) - 2].GetComponent<OfferWallSlot>();
		Assert.Equal(OfferWallSlot.eRewardType.Gems, featured.RewardType);
		Assert.Equal(4, featured.IconHolder.GetComponent<UITexture>().mainTexture.width);
	}

	[Fact]
	public void TakingASocialOrHouseAdOfferPaysItOnce()
	{
		CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
		HouseAd(1, "Ad One#Get it#200#http://ads.example/1");
		Open();

		// Liking the page leaves the app; coming back pays, and coming back again pays nothing more.
		string screen = Run("tap " + Tile("Like us on Facebook"));
		Assert.Contains("box: Congratulations: You earned 1000 Coins!", screen);
		Assert.Contains("CoinLabel: 1,000", screen);
		// Coming back from the app lets the like reward settle. The YES answer then dismisses the
		// open box.
		Engine.PauseAndResume();
		// Tapping the house ad twice pays its 200 once, after a delay of up to 2.5 s, and opens
		// its address: 1,000 + 200 = 1,200.
		screen = Run("answer YES", "tap " + Tile("Get it"), "tap " + Tile("Get it"), "wait 2.5");
		Assert.Contains("box: Congratulations: You earned 200 Coins!", screen);
		Assert.Contains("CoinLabel: 1,200", screen);
		Assert.Equal(1200, PlayerData.Coins);
		Assert.Equal(1200, GameData.CoinsToSpend);
		Assert.Contains("http://ads.example/1", Application.OpenedURLs);
		Assert.DoesNotContain(Tiles(), t => t.StartsWith("Like us") || t.StartsWith("Get it"));
		// The share pays 500, which makes the 1,700 checked after the restart.
		Run("answer YES", "tap " + Tile("Share!"));

		// The tweet's time, saved before the device's region changed, still keeps Share off the wall.
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		// Quitting and opening again rebuilds the scene from saved data in the new culture.
		Application.Quit();
		Open();
		Assert.DoesNotContain(Tiles(), t => t.StartsWith("Like us") || t.StartsWith("Get it") || t.StartsWith("Share"));
		Assert.Equal(1700, PlayerData.Coins);
	}

	[Fact]
	public void TheFeaturedOfferOpensItsAddressAndItsBalanceIsPaidOnceOnReturn()
	{
		Open();
		// A click answer without its Messages and Log (here the featured offer's) opens nothing
		// and leaves the offer to be clicked again.
		string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
		// Redirects the click request to the featured listing's answer. The variable is restored
		// in finally, so the second tap gets the real click answer.
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "https://api.w3i.com/PublicServices/AfppApiRestV1.svc/Device/Offer/Click/Put=" + Server.BaseUrl + "/PublicServices/AfppApiRestV1.svc/Offer/Featured/Get");
		try
		{
			Run("tap " + Tile("Install and open the game"), "wait 2");
		}
		finally
		{
			Environment.SetEnvironmentVariable("WWW_REDIRECT", redirect);
		}
		Assert.Empty(Application.OpenedURLs);
		Run("tap " + Tile("Install and open the game"), "wait 2");
		Assert.Equal(new[] { Redirect }, Application.OpenedURLs);
		// Opening the offer pays nothing by itself; the balance is checked when the app resumes.
		Assert.Equal(0, PlayerData.Coins);

		Engine.PauseAndResume();
		string screen = Run("wait 1");
		Assert.Contains("box: Game Download Reward: You earned 250 Coins!", screen);
		Assert.Contains("CoinLabel: 250", screen);
		// A second resume finds no new balance, so the 250 is paid once.
		Engine.PauseAndResume();
		Run("wait 1");
		Assert.Equal(250, PlayerData.Coins);
		Assert.Equal(250, GameData.CoinsToSpend);
	}

	[Fact]
	public void AFeaturedOfferTheServerRefusesShowsUnavailable()
	{
		Open();
		// The server refuses the offer; finally makes it available again for later tests.
		lock (Server.Offers) Server.Offers[0].Available = false;
		try
		{
			string screen = Run("tap " + Tile("Install and open the game"), "wait 1");
			Assert.Contains("box: Unavailable: The requested offer is no longer available", screen);
		}
		finally
		{
			lock (Server.Offers) Server.Offers[0].Available = true;
		}
		Assert.Empty(Application.OpenedURLs);
		Engine.PauseAndResume();
		// After the box is dismissed and the app resumes, nothing is pending: no box and no coins.
		Run("answer YES", "wait 1");
		Assert.Null(AVMsgBox.Open);
		Assert.Equal(0, PlayerData.Coins);
	}

	[Fact]
	public void ABalanceIsCheckedWhenTheWallIsShownAfter30Seconds()
	{
		Open();
		// Credits 3 gems to this session on the server. A Show() within 30 s of the last check
		// does not fetch them.
		Server.Credit(OfferWallNativeX.Instance.sessionID, 3, "gems");
		Wall.Show();
		Run("wait 1");
		Assert.Equal(0, PlayerData.Gems);

		Run("wait 30");
		Wall.Show();
		string screen = Run("wait 1");
		Assert.Contains("box: Game Download Reward: You earned 3 Gems!", screen);
		Assert.Equal(3, PlayerData.Gems);
		Assert.Equal(3, GameData.GemsToSpend);
	}

	[Fact]
	public void BackSlidesTheWallOutAndPopsIt()
	{
		// Over the costume menu, so that the pop leaves the main menu; a tap while sliding in is ignored.
		Start();
		Run("tap MoreCoinsButton", "wait 1");
		Wall.Show();
		Run("tap BackButton", "wait 1");
		// The Back tap came while the wall was sliding in, so the wall stayed in place.
		Assert.Equal(Vector3.zero, Wall.ScrollAnimatorParent.transform.localPosition);

		Run("tap BackButton", "wait 1");
		Assert.Equal(new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0), Wall.ScrollAnimatorParent.transform.localPosition);
		Assert.Equal(new Vector3(0, -240, 0), Wall.ButtonParentObject.transform.localPosition);
		// The pop removes both the wall and the costume menu beneath it, leaving only the main
		// menu.
		Assert.Equal(new IMenu[] { Scene.MainMenu }, Scene.Manager.Menus);
	}

	[Theory]
	[InlineData(0, true, 5000, 0)]
	[InlineData(1, true, 12000, 0)]
	[InlineData(2, true, 20000, 0)]
	[InlineData(3, true, 35000, 0)]
	[InlineData(4, true, 0, 10)]
	[InlineData(5, true, 0, 25)]
	[InlineData(6, true, 0, 45)]
	[InlineData(7, true, 0, 75)]
	[InlineData(0, false, 0, 0)]
	public void AGetJarResultAddsItsProductWhenOnline(int product, bool online, int coins, int gems)
	{
		Start();
		// Starting a purchase alone adds nothing; only the result callback below pays.
		AVGetJarManager.Instance.MakePurchase(product);
		Run("wait 1");
		Assert.Equal(0, PlayerData.Coins + PlayerData.Gems);

		AVAndroidInterface.Online = online;
		// Products 0 to 3 pay coins and 4 to 7 pay gems; offline, nothing is added.
		AVGetJarManager.Instance.onRecieveResult(AVGetJarManager.ProductList[product].ProductID);
		string screen = Run();
		Assert.Equal(coins, PlayerData.Coins);
		Assert.Equal(coins, GameData.CoinsToSpend);
		Assert.Equal(gems, PlayerData.Gems);
		Assert.Equal(gems, GameData.GemsToSpend);
		// The label uses thousands separators, so 35000 shows as "35,000" and 0 as "0".
		Assert.Contains("CoinLabel: " + coins.ToString("N0"), screen);
	}
}
