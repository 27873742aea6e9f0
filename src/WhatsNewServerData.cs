using UnityEngine;

/// <summary>
/// What the news server said: the version whose news the What's New menu shows.
/// </summary>
public class WhatsNewServerData : MonoBehaviour
{
	public string versionCode;
}
