using UnityEngine;

public static class AVUtility
{
	/// <summary>
	/// The PlayerPrefs key under which a value is kept: the name written backwards.
	/// </summary>
	public static string ScrambleStringFlip(string input)
	{
		char[] chars = input.ToCharArray();
		System.Array.Reverse(chars);
		return new string(chars);
	}

	/// <summary>
	/// Slides the object to a local position over time seconds, easing in and out.
	/// </summary>
	public static TweenPosition TweenPositionEaseInOut(GameObject go, float time, Vector3 pos)
	{
		TweenPosition tween = TweenPosition.Begin(go, time, pos);
		tween.method = UITweener.Method.EaseInOut;
		return tween;
	}
}
