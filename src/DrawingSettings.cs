using UnityEngine;

/// <summary>
/// Scales the OnGUI screens from the design size, a 640 by 960 portrait screen, to the device's
/// screen.
/// </summary>
public static class DrawingSettings
{
	public const float DesignWidth = 640f;
	public const float DesignHeight = 960f;

	public static float WidthMultiplier = 1f;
	public static float HeightMultiplier = 1f;

	public static Texture2D FadeTexture = new Texture2D(1, 1);

	public static void DetectDimensions()
	{
		WidthMultiplier = Screen.width / DesignWidth;
		HeightMultiplier = Screen.height / DesignHeight;
	}
}
