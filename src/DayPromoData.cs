/*
 * Instance form of the seven-day counter: the count and date stamp belong to each object, and
 * PromoName builds the PlayerData and PlayerPrefs keys, so objects with different names keep
 * separate progress. LoadData writes the defaults when no stamp is stored, and
 * CheckNumberOfDaysCompleted and PurchaseMade change memory only until SaveData.
 */
using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Progress of a 7-day promotion kept under PromoName: one day can be completed each calendar
/// date, and a purchase completes them all.
/// </summary>
public class DayPromoData : MonoBehaviour
{
	public const int NumberOfDays = 7;

	/// <summary>
	/// Set before LoadData; with the default, the keys are FootballDaysCompleted and the reversed
	/// FootballTimeStamp.
	/// </summary>
	public string PromoName = "Football";

	DateTime m_CurrentTimeStamp;

	int m_NumberOfDaysCompleted = 0;

	public void SaveData()
	{
		PlayerData.SetIntSecure(PromoName + "DaysCompleted", Mathf.Min(NumberOfDays, m_NumberOfDaysCompleted));

		PlayerPrefs.SetString(AVUtility.ScrambleStringFlip(PromoName + "TimeStamp"), m_CurrentTimeStamp.ToString(CultureInfo.InvariantCulture));

		PlayerPrefs.Save();
	}

	public void LoadData()
	{
		m_NumberOfDaysCompleted = PlayerData.GetIntSecure(PromoName + "DaysCompleted");

		string dateString = PlayerPrefs.GetString(AVUtility.ScrambleStringFlip(PromoName + "TimeStamp"), string.Empty);

		if (dateString != string.Empty)
		{
			m_CurrentTimeStamp = DateTime.Parse(dateString, CultureInfo.InvariantCulture);
		}
		else
		{
			m_CurrentTimeStamp = DateTime.MinValue;
			SaveData();
		}
	}

	public bool CheckNumberOfDaysCompleted()
	{
		// Only a later calendar date counts, compared by date alone, so checks on one day add at
		// most one day; at 7 days nothing changes.
		if (m_NumberOfDaysCompleted < NumberOfDays && DateTime.Now.Date > m_CurrentTimeStamp.Date)
		{
			m_NumberOfDaysCompleted++;
			m_CurrentTimeStamp = DateTime.Now.Date;
			return true;
		}
		return false;
	}

	public int NumberDaysCompleted
	{
		get { return m_NumberOfDaysCompleted; }
	}

	public void PurchaseMade()
	{
		m_NumberOfDaysCompleted = NumberOfDays;
		// Records an analytics event named after PromoName, with the bracketed run count.
		Flurry.TrackEvent("PurchaseMade (7 Days " + PromoName + ")", PlayerData.NumTimesPlayedBracketed, "Total Runs");
	}
}
