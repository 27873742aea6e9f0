using UnityEngine;

/// <summary>
/// The game's logging, written to Unity's log.
/// </summary>
public static class AVDebug
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}

	public static void LogWarning(object message)
	{
		Debug.LogWarning(message);
	}

	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
