/*
 * Static seven-day counter under the EasterBunny keys. LoadData comes first and saves a zero count
 * and a DateTime.MinValue stamp when none is stored; CheckNumberOfDaysCompleted then advances the
 * count in memory, and SaveData persists it.
 */
using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Progress of the 7-day 7 Days Easter promotion: one day can be completed each calendar date.
/// </summary>
public class EasterBunnyDaysData
{
	public const int NumberOfDays = 7;

	static DateTime m_CurrentTimeStamp;

	static int m_NumberOfDaysCompleted = 0;

	public static void SaveData()
	{
		PlayerData.SetIntSecure("EasterBunnyDaysCompleted", Mathf.Min(NumberOfDays, m_NumberOfDaysCompleted));

		PlayerPrefs.SetString(AVUtility.ScrambleStringFlip("EasterBunnyTimeStamp"), m_CurrentTimeStamp.ToString(CultureInfo.InvariantCulture));

		PlayerPrefs.Save();
	}

	public static void LoadData()
	{
		m_NumberOfDaysCompleted = PlayerData.GetIntSecure("EasterBunnyDaysCompleted");

		string dateString = PlayerPrefs.GetString(AVUtility.ScrambleStringFlip("EasterBunnyTimeStamp"), string.Empty);

		if (dateString != string.Empty)
		{
			// Written and read with the invariant culture, so the stamp parses under any device
			// locale.
			m_CurrentTimeStamp = DateTime.Parse(dateString, CultureInfo.InvariantCulture);
		}
		else
		{
			m_CurrentTimeStamp = DateTime.MinValue;
			SaveData();
		}
	}

	public static bool CheckNumberOfDaysCompleted()
	{
		// After a first run's MinValue stamp, any current date is later, so the first check
		// completes day one.
		if (m_NumberOfDaysCompleted < NumberOfDays && DateTime.Now.Date > m_CurrentTimeStamp.Date)
		{
			m_NumberOfDaysCompleted++;
			m_CurrentTimeStamp = DateTime.Now.Date;
			return true;
		}
		return false;
	}

	public static int NumberDaysCompleted
	{
		get { return m_NumberOfDaysCompleted; }
	}

	public static void PurchaseMade()
	{
		// Completes all seven days in memory only; SaveData is needed to store that.
		m_NumberOfDaysCompleted = NumberOfDays;
		Flurry.TrackEvent("PurchaseMade (7 Days Easter)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
	}
}
