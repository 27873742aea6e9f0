/*
 * Maps each saved counter, record and flag of the player to a PlayerPrefs entry whose key is the
 * result of AVUtility.ScrambleStringFlip on its name. No property keeps a copy: each getter reads
 * PlayerPrefs and each setter writes it. A key that was never written reads as 0, so counters
 * start at zero and flags start false. LoadAll copies the coin and gem balances into GameData;
 * SaveAll flushes PlayerPrefs to storage.
 */
using UnityEngine;

/// <summary>
/// The player's saved data. Every value lives in PlayerPrefs under its scrambled name, so a change
/// is seen at once and SaveAll writes it to the device.
/// </summary>
public static class PlayerData
{
	/// <summary>
	/// Every int property, and the character-token accessors, pass through this pair, so they all
	/// share the same scrambled key space.
	/// </summary>
	public static int GetIntSecure(string key)
	{
		return PlayerPrefs.GetInt(AVUtility.ScrambleStringFlip(key), 0);
	}

	public static void SetIntSecure(string key, int value)
	{
		PlayerPrefs.SetInt(AVUtility.ScrambleStringFlip(key), value);
	}

	/// <summary>
	/// Puts the saved balances where the menus read them.
	/// </summary>
	public static void LoadAll()
	{
		// Only coins and gems are copied, because the menus read them from GameData. Every other
		// value needs no loading, since its getter goes to PlayerPrefs each time.
		GameData.CoinsToSpend = Coins;
		GameData.GemsToSpend = Gems;
	}

	public static void SaveAll()
	{
		// Setters only stage values in PlayerPrefs. Callers such as
		// NMenuManager.CanSpendAmountAndPurchase call this after a change so that it is written
		// out at once.
		PlayerPrefs.Save();
	}

	public static int Coins { get { return GetIntSecure("Coins"); } set { SetIntSecure("Coins", value); } }
	public static int Gems { get { return GetIntSecure("Gems"); } set { SetIntSecure("Gems", value); } }
	public static int Resurrection { get { return GetIntSecure("Resurrection"); } set { SetIntSecure("Resurrection", value); } }
	public static int SuperResurrection { get { return GetIntSecure("SuperResurrection"); } set { SetIntSecure("SuperResurrection", value); } }
	public static int DoubleJump { get { return GetIntSecure("DoubleJump"); } set { SetIntSecure("DoubleJump", value); } }
	public static int Boost { get { return GetIntSecure("Boost"); } set { SetIntSecure("Boost", value); } }
	public static int SuperBoost { get { return GetIntSecure("SuperBoost"); } set { SetIntSecure("SuperBoost", value); } }

	public static int BestScore { get { return GetIntSecure("BestScore"); } set { SetIntSecure("BestScore", value); } }
	public static int MostCoins { get { return GetIntSecure("MostCoins"); } set { SetIntSecure("MostCoins", value); } }
	public static int FurthestDistance { get { return GetIntSecure("FurthestDistance"); } set { SetIntSecure("FurthestDistance", value); } }
	public static int TotalCoins { get { return GetIntSecure("TotalCoins"); } set { SetIntSecure("TotalCoins", value); } }
	public static int TotalDistance { get { return GetIntSecure("TotalDistance"); } set { SetIntSecure("TotalDistance", value); } }
	public static int NumTimesPlayed { get { return GetIntSecure("NumTimesPlayed"); } set { SetIntSecure("NumTimesPlayed", value); } }

	/// <summary>
	/// The costume worn, 1-based: 1 is the first of the costume menu's ordered characters.
	/// </summary>
	public static int SkinSelected { get { return GetIntSecure("SkinSelected"); } set { SetIntSecure("SkinSelected", value); } }

	public static int FacebookLiked { get { return GetIntSecure("FacebookLiked"); } set { SetIntSecure("FacebookLiked", value); } }
	public static int TwitterFollowed { get { return GetIntSecure("TwitterFollowed"); } set { SetIntSecure("TwitterFollowed", value); } }
	public static string TwitterTweetTime
	{
		get { return PlayerPrefs.GetString(AVUtility.ScrambleStringFlip("TwitterTweetTime"), string.Empty); }
		set { PlayerPrefs.SetString(AVUtility.ScrambleStringFlip("TwitterTweetTime"), value); }
	}

	/// <summary>
	/// Only a stored 1 reads as true; 0, a missing key or any other number reads false.
	/// </summary>
	public static bool ShowingNewMissionTag { get { return GetIntSecure("ShowingNewMissionTag") == 1; } set { SetIntSecure("ShowingNewMissionTag", value ? 1 : 0); } }
	public static bool ShowingNewDailyMissionTag { get { return GetIntSecure("ShowingNewDailyMissionTag") == 1; } set { SetIntSecure("ShowingNewDailyMissionTag", value ? 1 : 0); } }

	/// <summary>
	/// The key is used as given, so a token key equal to one of the property names above would read
	/// and write that property's entry.
	/// </summary>
	public static int GetCharacterTokenUnlocked(string key)
	{
		return GetIntSecure(key);
	}

	public static void SetCharacterTokenUnlocked(string key, int amount)
	{
		SetIntSecure(key, amount);
	}

	/// <summary>
	/// The number of runs played, as a range for analytics, e.g. "[11-25]".
	/// </summary>
	public static string NumTimesPlayedBracketed
	{
		get
		{
			// Each entry is an upper bound, checked in rising order; every bracket after the first
			// starts one above the previous bound.
			int[] bounds = { 0, 5, 10, 25, 50, 100 };
			int played = NumTimesPlayed;
			// Example: 7 plays is above 5 but within 10 (i = 2), so the result is "[" + (5 + 1) +
			// "-" + 10 + "]", which is [6-10]. A count of 0 or below gives [0-5], and exactly 100
			// gives [51-100].
			for (int i = 1; i < bounds.Length; i++)
			{
				if (played <= bounds[i])
				{
					return "[" + (bounds[i - 1] + (i > 1 ? 1 : 0)) + "-" + bounds[i] + "]";
				}
			}
			// Reached only when the count is above 100.
			return "[100+]";
		}
	}
}
