/*
 * Holds one featured offer as OfferWallNativeX parses it from the service's JSON, with its
 * downloaded icon and one CurrencyInfo per currency the offer pays out; title and description
 * carry default text until overwritten.
 */
using UnityEngine;
using System.Collections.Generic;

public class NativeXRewardSlot
{
	public int Id;
	public string DisplayName;
	public string MessageBoxTitle = "Title";
	public string MessageBoxDescription = "Descrption";
	public string SmallIconUrl;
	public Texture2D SmallIconTexture;
	public string PurchasePrice;

	public List<CurrencyInfo> Currencies = new List<CurrencyInfo>();
	public float PublisherPayoutAmount;
	public string SaveOfferClickUrl;

	public OfferWallSlot RewardButton;

	public class CurrencyInfo
	{
		public string Id;
		public string ExternalCurrencyId;
		public string DisplayName;
		public int DevicePayoutAmount;
		public bool IsDefault;
	}
}
