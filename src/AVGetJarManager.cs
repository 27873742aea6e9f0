/// <summary>
/// Provides one lazily created purchase-handler component for exchanging GetJar tokens for in-game
/// coins or gems, and applies reported results to the player's balance. The Instance getter picks
/// the Amazon or Android subclass by a build constant, and that subclass supplies MakePurchase. A
/// product ID string passed to onRecieveResult is matched against the IDs in ProductList. A match
/// adds the amount to PlayerData and mirrors it into GameData, shows a confirmation box and logs
/// the gain to Flurry and Google Analytics. The menu coin display is then refreshed.
/// </summary>
public abstract class AVGetJarManager : UnityEngine.MonoBehaviour
{
	private static AVGetJarManager m_Instance;

	/// <summary>
	/// Each ProductID here must equal a case string in onRecieveResult. A product added here
	/// without a matching case awards nothing when its result arrives.
	/// </summary>
	public static GetJarProduct[] ProductList = new GetJarProduct[8]
	{
		new GetJarProduct
		{
			ProductID = "5000coins",
			ProductName = "5000 Coins",
			ProductDescription = "Exchange your GetJar tokens for 5,000 in-game coins",
			ProductCostInGetJarCoins = 45L
		},
		new GetJarProduct
		{
			ProductID = "12000coins",
			ProductName = "12,000 Coins",
			ProductDescription = "Exchange your GetJar tokens for 12,000 in-game coins",
			ProductCostInGetJarCoins = 90L
		},
		new GetJarProduct
		{
			ProductID = "20000coins",
			ProductName = "20,000 Coins",
			ProductDescription = "Exchange your GetJar tokens for 20,000 in-game coins",
			ProductCostInGetJarCoins = 150L
		},
		new GetJarProduct
		{
			ProductID = "35000coins",
			ProductName = "35,000 Coins",
			ProductDescription = "Exchange your GetJar tokens for 35,000 in-game coins",
			ProductCostInGetJarCoins = 240L
		},
		new GetJarProduct
		{
			ProductID = "10Gems",
			ProductName = "10 Gems",
			ProductDescription = "Exchange your GetJar tokens for 10 in-game gems",
			ProductCostInGetJarCoins = 45L
		},
		new GetJarProduct
		{
			ProductID = "25Gems",
			ProductName = "25 Gems",
			ProductDescription = "Exchange your GetJar tokens for 25 in-game gems",
			ProductCostInGetJarCoins = 90L
		},
		new GetJarProduct
		{
			ProductID = "45Gems",
			ProductName = "45 Gems",
			ProductDescription = "Exchange your GetJar tokens for 45 in-game gems",
			ProductCostInGetJarCoins = 150L
		},
		new GetJarProduct
		{
			ProductID = "75Gems",
			ProductName = "75 Gems",
			ProductDescription = "Exchange your GetJar tokens for 75 in-game gems",
			ProductCostInGetJarCoins = 240L
		}
	};

	private static System.Collections.Generic.Dictionary<string, int> ip;

	public static AVGetJarManager Instance
	{
		get
		{
			// Unity's overloaded == also treats a destroyed component as null, so a destroyed
			// instance is recreated on the next access.
			if (m_Instance == null)
			{
				if (GameConstants.CompileForAmazonAppStore)
				{
					m_Instance = new UnityEngine.GameObject().AddComponent<AVGetJarManagerAmazon>();
				}
				else
				{
					m_Instance = new UnityEngine.GameObject().AddComponent<AVGetJarManagerAndroid>();
				}
				m_Instance.gameObject.name = "GetJarObject";
			}
			return m_Instance;
		}
	}

	public abstract void MakePurchase(int index);

	public void onRecieveResult(string msg)
	{
		// When offline the result is dropped: nothing is awarded and the menu is not refreshed.
		if (AVAndroidInterface.isOnline())
		{
			// An unrecognised ID awards nothing, but the coin display below is still refreshed.
			switch (msg)
			{
			case "5000coins":
				AwardCoins(5000);
				break;
			case "12000coins":
				AwardCoins(12000);
				break;
			case "20000coins":
				AwardCoins(20000);
				break;
			case "35000coins":
				AwardCoins(35000);
				break;
			case "10Gems":
				AwardGems(10);
				break;
			case "25Gems":
				AwardGems(25);
				break;
			case "45Gems":
				AwardGems(45);
				break;
			case "75Gems":
				AwardGems(75);
				break;
			}
			NMenuManager.Manager.UpdateMenuCoinDisplay();
		}
	}

	private void AwardCoins(int amount)
	{
		PlayerData.Coins += amount;
		// Keeps the spendable copy equal to the new total, e.g. 1,000 coins plus 5000 gives 6,000
		// in both.
		GameData.CoinsToSpend = PlayerData.Coins;
		// The "N0" format adds group separators, so 12000 shows as "12,000" in cultures that use
		// commas.
		AVMsgBox.Show("GetJar Purchase Success!", "You've received " + amount.ToString("N0") + " gold! Thank You!");
		// Flurry gets the unformatted number ("12000"), while Google Analytics below gets the
		// formatted text.
		Flurry.TrackEvent("GetJarCoinsGained", amount.ToString(), "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
		GoogleAnalytics.TrackEvent(GoogleAnalytics.CATEGORY_GETJAR, "Recieved Item", amount.ToString("N0") + " Coins");
	}

	private void AwardGems(int amount)
	{
		PlayerData.Gems += amount;
		GameData.GemsToSpend = PlayerData.Gems;
		AVMsgBox.Show("GetJar Purchase Success!", "You've received " + amount.ToString("N0") + " gems! Thank You!");
		Flurry.TrackEvent("GetJarGemsGained", amount.ToString(), "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
		GoogleAnalytics.TrackEvent(GoogleAnalytics.CATEGORY_GETJAR, "Recieved Item", amount.ToString("N0") + " Gems");
	}
}
