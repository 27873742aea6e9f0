/// <summary>
/// Figures of the current run and the balances the menus show.
/// </summary>
public static class GameData
{
	public static int CoinsToSpend;
	public static int GemsToSpend;

	public static bool Playing;
	public static int Score;
	public static int CoinsCollected;
	public static float Distance;
}
