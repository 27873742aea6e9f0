/*
 * Fills one offer-wall row. SetButtonInfo writes the title, description and reward amount into the
 * NGUI labels, shortening long text. It either renames the reward sprite or, through the Texture2D
 * overload, swaps the sprite for a downloaded icon shown in IconHolder. GetRandomReward hands out
 * a fixed sequence of ten rewards counted in PlayerPrefs, then random coins or, rarely, one gem.
 */
using UnityEngine;

public class OfferWallSlot : MonoBehaviour
{
	public enum eRewardType
	{

		Coins = 0,
		Gems,
		Random
	}

	/// <summary>
	/// PlayerPrefs key holding how many scripted rewards have been handed out.
	/// </summary>
	private const string NumberOfRandomRewardsKey = "norwk";

	public UILabel lbl_Title;
	public UILabel lbl_Info;
	public UILabel lbl_RewardAmount;
	public UISprite spr_Background;
	public UISprite spr_RewardIcon;
	public GameObject IconHolder; // holds the texture that replaces the sprite icon

	public string RewardTitle;
	public eRewardType RewardType;
	public int RewardAmount;

	public void SetButtonInfo (string title, string info, string notUsed, eRewardType rType, int amount, Texture2D texture)
	{
		SetIconFromTexture2D(texture);
		// The icon name is null so the sprite keeps its name, since the texture set above has
		// already hidden it; notUsed is ignored.
		SetButtonInfo(title, info, null, rType, amount);
	}

	public void SetButtonInfo (string title, string info, string iconTexture, eRewardType rType, int amount)
	{
		// Stored before the defaults and shortening below, so RewardTitle can be null or longer
		// than the shown title.
		RewardTitle = title;
		RewardType = rType;
		RewardAmount = amount;

		if (title == null)
		{
			title = "Game Download";
		}

		if (info == null)
		{
			info = "Download and run";
		}

		// A 30-character title keeps 24 characters plus "...", 27 in all; info of 75 or more keeps
		// 73 plus "...", 76 in all.
		if (title.Length >= 25)
		{
			title = title.Remove(24) + "...";
		}

		if (info.Length >= 75)
		{
			info = info.Remove(73) + "...";
		}

		lbl_Title.text = title;
		lbl_Info.text = info;

		if (lbl_RewardAmount != null)
		{
			// N0 groups digits by the current culture, e.g. 1250 as "1,250"; zero or less shows
			// "FREE".
			lbl_RewardAmount.text = amount.ToString("N0");

			if (amount <= 0)
			{
				lbl_RewardAmount.text = "FREE";
			}
		}

		if (iconTexture != null)
		{
			spr_RewardIcon.spriteName = iconTexture;
		}

		// Prevent the title from squishing with longer description in English.
		if (lbl_Title.transform.localScale.y > 60)
		{
			// Caps the height at 60 and sets the width to 60 as well, keeping z.
			lbl_Title.transform.localScale = new Vector3(60, 60, lbl_Title.transform.localScale.z);
		}
	}
	
	/// <summary>
	/// Unlike SetButtonInfo, an amount of 0 shows as "0" here, not "FREE".
	/// </summary>
	public void UpdateRewardCurrency (eRewardType rType, int amount)
	{
		RewardType = rType;
		RewardAmount = amount;

		if (lbl_RewardAmount != null)
		{
			lbl_RewardAmount.text = amount.ToString("N0");
		}
	}
	
	private void SetIconFromTexture2D (Texture2D newIcon)
	{
		if (newIcon == null)
		{
			return;
		}

		NGUITools.SetActive(spr_RewardIcon.gameObject, false);
		IconHolder.SetActive(true);
		IconHolder.transform.localScale = new Vector3(1, 1, 1);
		IconHolder.gameObject.name = spr_RewardIcon.gameObject.name;
		var uiTex = IconHolder.GetComponent<UITexture>();

		// A material is created only the first time; later icons reuse it and just swap
		// mainTexture.
		if (uiTex.material == null)
		{
			Shader s = Shader.Find("Unlit/Transparent Colored");
			Material m = new Material(s);
			uiTex.material = m;
		}

		uiTex.material.mainTexture = newIcon;
		IconHolder.transform.localScale = new Vector3(76, 76, 1);
	}

	public float GetHeight ()
	{
		// Height in parent units: the sprite's relative height times its vertical scale.
		return spr_Background.relativeSize.y * spr_Background.transform.localScale.y;
	}

	/// <summary>
	/// Read in parallel by pull count: pull 0 gives 250 coins, pull 2 gives 1 gem, pull 9 gives 125
	/// coins.
	/// </summary>
	private static eRewardType[] rewardTypeArray = new eRewardType[] {eRewardType.Coins, eRewardType.Coins, eRewardType.Gems, eRewardType.Coins, eRewardType.Gems, eRewardType.Coins, eRewardType.Coins, eRewardType.Coins, eRewardType.Coins, eRewardType.Coins};
	private static int[] rewardAmount = new int[] { 250, 400, 1, 125, 1, 75, 125, 250, 75, 125};

	public static eRewardType GetRandomReward (ref int amount)
	{
		int slotsPulled = PlayerPrefs.GetInt(NumberOfRandomRewardsKey, 0);

		if (slotsPulled < 10)
		{
			eRewardType rewardType = rewardTypeArray[slotsPulled];
			amount = rewardAmount[slotsPulled];
			// The count grows only during the scripted phase, topping out at 10.
			PlayerPrefs.SetInt(NumberOfRandomRewardsKey, (slotsPulled + 1));

			return rewardType;
		}

		// After the tenth pull, about 2 percent of calls give one gem.
		if (Random.Range(0.0f, 1.0f) > 0.98f)
		{
			// gem slot
			amount = 1;
			return eRewardType.Gems;
		}

        // Round the coin amount down to a multiple of 25.
        int amountCoins = (int)Random.Range(25f, 500f);
        // Integer division rounds down, so 137 becomes 5 and then 125, giving 25 to 500 in steps
        // of 25.
        amountCoins /= 25;  
        amountCoins *= 25; 

        amount = amountCoins;
        return eRewardType.Coins;
	}
}
