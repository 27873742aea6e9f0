// Stand-ins for the billing plug-ins (in-app purchases and GetJar). They answer unpaid: a
// requested purchase is logged and never delivered; only a test's own DeliverPurchase call
// delivers one.
using UnityEngine;

public delegate void InAppBoughtFunction();

public class AVInAppUnity
{
	public static readonly AVInAppUnity Instance = new AVInAppUnity();

	public static readonly AVInAppID Football7DaysPurchase = new AVInAppID { Name = "Football7Days", AndroidID = "football_7_days", Display = "Footballer", Managed = true };
	public static readonly AVInAppID DoubleCoinsPurchase = new AVInAppID { Name = "DoubleCoins", AndroidID = "double_coins", Display = "Double Coins", Managed = true };

	public void RequestPurchase(AVInAppID product)
	{
		Debug.Log("Billing: purchase of " + product.Name + " requested; not paid");
	}

	/// <summary>For tests: the store reports the product as bought.</summary>
	public void DeliverPurchase(AVInAppID product)
	{
		if (product.OnBought != null)
		{
			product.OnBought();
		}
	}
}

public class GetJarProduct
{
	public string ProductID;
	public string ProductName;
	public string ProductDescription;
	public long ProductCostInGetJarCoins;
}

public class AVGetJarManagerAndroid : AVGetJarManager
{
	public override void MakePurchase(int index)
	{
		Debug.Log("GetJar: purchase of " + ProductList[index].ProductID + " requested; not paid");
	}
}
