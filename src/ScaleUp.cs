using UnityEngine;

/// <summary>
/// Grows its object from nothing to its full size.
/// </summary>
public class ScaleUp : MonoBehaviour
{
	public float Duration = 0.5f;

	public void ActivateScale()
	{
		transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		TweenScale.Begin(gameObject, Duration, Vector3.one).method = UITweener.Method.EaseOut;
	}
}
