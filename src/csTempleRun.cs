using UnityEngine;

/// <summary>
/// The game itself; the menus start a run through StartNewGame.
/// </summary>
public class csTempleRun : MonoBehaviour
{
	public void StartNewGame()
	{
		GameData.Score = 0;
		GameData.CoinsCollected = 0;
		GameData.Distance = 0;
		GameData.CoinsToSpend = PlayerData.Coins;
		GameData.GemsToSpend = PlayerData.Gems;
		GameData.Playing = true;
		Debug.Log("New run started");
	}
}
