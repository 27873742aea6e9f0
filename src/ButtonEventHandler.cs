using System;
using UnityEngine;

/// <summary>
/// Put on a button: NGUI sends OnClick to the object under a tap, and this raises
/// onTouchUpInside.
/// </summary>
public class ButtonEventHandler : MonoBehaviour
{
	public event EventHandler onTouchUpInside;

	void OnClick()
	{
		if (onTouchUpInside != null)
		{
			onTouchUpInside(this, EventArgs.Empty);
		}
	}
}
