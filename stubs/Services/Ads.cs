// Stand-ins for the ad plug-ins (banner, video, house ads and web branding): they log each call
// and show nothing. House-ad slots are empty until the example or a test fills Slots; a video is
// ready only when VideoReady is set.
using System.Collections.Generic;
using UnityEngine;

public class AVAdwhirlManager
{
	public static readonly AVAdwhirlManager Instance = new AVAdwhirlManager();

	public void HideAdvert()
	{
		Debug.Log("Ads: banner hidden");
	}
}

public class AVAdvertisingManager
{
	public static readonly AVAdvertisingManager Instance = new AVAdvertisingManager();

	public bool VideoReady;

	public bool IsVideoInterstitialReady()
	{
		return VideoReady;
	}

	public void ShowVideoInterstitial()
	{
		Debug.Log("Ads: video shown");
		VideoReady = false;
	}

	public void CancelAutoShowVideoInterstitial()
	{
		Debug.Log("Ads: video auto-show cancelled");
	}
}

public class AVHouseAd
{
	/// <summary>"title#info#reward#url" for an offer-wall slot.</summary>
	public string adURL;
	public Texture2D image;
}

public class AVHouseAdManager
{
	public static readonly AVHouseAdManager Manager = new AVHouseAdManager();

	public readonly Dictionary<string, AVHouseAd> Slots = new Dictionary<string, AVHouseAd>();

	public AVHouseAd GetAdvertAtSlot(string slot)
	{
		AVHouseAd ad;
		return Slots.TryGetValue(slot, out ad) ? ad : null;
	}
}

public static class AVHouseAdInterface
{
	public static void OpenHouseAdUrl(string url, string slot)
	{
		Debug.Log("House ad " + slot + " opened");
		Application.OpenURL(url);
	}
}

/// <summary>The promotion's house ad: the partner app's package.</summary>
public class DynamicAds : MonoBehaviour
{
	public string appPromoPackage = "com.example.partner";

	public void Start()
	{
		Debug.Log("House ad loaded for " + appPromoPackage);
	}
}

public static class MenuWebBranding
{
	public static void OpenBox10Link()
	{
		Debug.Log("Web branding: more games link");
	}
}
