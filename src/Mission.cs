using UnityEngine;

/// <summary>
/// The player's missions; the index of the current one is kept in PlayerPrefs.
/// </summary>
public static class Mission
{
	public static int CurrentMissionIndex
	{
		get { return PlayerPrefs.GetInt("CurrentMissionIndex", 0); }
		set { PlayerPrefs.SetInt("CurrentMissionIndex", value); }
	}
}
