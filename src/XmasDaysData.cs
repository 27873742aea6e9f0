/*
 * Tracks a twelve-day daily unlock, persisting the completed-day count and the date of the last
 * advance through PlayerPrefs. LoadData restores both static fields, and
 * CheckNumberOfDaysCompleted advances the count at most once per calendar day; nothing persists
 * until SaveData runs.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Xml.Serialization;



public class XmasDaysData
{
	static DateTime m_CurrentTimeStamp;
	
	static int m_NumberOfDaysCompleted = 0;
	
	
	public XmasDaysData ()
	{
	}

	
	public static void SaveData()
	{
		// Clamped so the stored count never exceeds 12.
		PlayerData.SetIntSecure("XmasDaysCompleted",Mathf.Min(12,m_NumberOfDaysCompleted));
		
		PlayerPrefs.SetString(AVUtility.ScrambleStringFlip("XmasTimeStamp"),m_CurrentTimeStamp.ToString(CultureInfo.InvariantCulture));
		
		PlayerPrefs.Save();
	}
	
	public static void LoadData()
	{
		m_NumberOfDaysCompleted = PlayerData.GetIntSecure("XmasDaysCompleted");
		
		string dateString = PlayerPrefs.GetString(AVUtility.ScrambleStringFlip("XmasTimeStamp"),string.Empty);
		
		if(dateString!=string.Empty)
		{ 
			m_CurrentTimeStamp = DateTime.Parse(dateString, CultureInfo.InvariantCulture);
		}
		else
		{
			// MinValue lets the first check after a fresh save advance at once.
			m_CurrentTimeStamp = DateTime.MinValue;
			SaveData();
		}
	}	
	
	public static bool CheckNumberOfDaysCompleted()
	{
		if(m_NumberOfDaysCompleted<12)
		{
			// Compares dates only, so a stamp from yesterday advances even one minute past
			// midnight.
			if(System.DateTime.Now.Date > m_CurrentTimeStamp.Date)
			{
				m_NumberOfDaysCompleted++;
					
				m_CurrentTimeStamp = System.DateTime.Now.Date;
					 
				return true;
			}
			
		}
		return false;	
	}
	
	public static int NumberDaysCompleted
	{
		get{return m_NumberOfDaysCompleted;}	
	}
	
	public static void PurchaseMade()
	{
		// Unlocks every day without saving.
		m_NumberOfDaysCompleted = 12;
		Flurry.TrackEvent("PurchaseMade (12 Days Xmas)",PlayerData.NumTimesPlayedBracketed,"Total Runs");
	}
}
