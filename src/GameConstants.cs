/// <summary>
/// Build-wide settings.
/// </summary>
public static class GameConstants
{
	public const string VersionNumber = "1.0";

	/// <summary>
	/// Set for the Amazon App Store build.
	/// </summary>
	public static bool CompileForAmazonAppStore = false;
}
