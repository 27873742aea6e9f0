using UnityEngine;

public delegate void TouchSwipeEventHandler(object sender, InputManager.Swipe s);

/// <summary>
/// Turns a horizontal drag of the touch (or mouse) into a swipe event. A drag must cover at least
/// MinSwipeDistance pixels, mostly sideways; a swipe to the left is one whose finger moved left.
/// </summary>
public class InputManager : MonoBehaviour
{
	public enum Swipe
	{
		Left,
		Right
	}

	public const float MinSwipeDistance = 50f;

	public static InputManager Instance;

	public event TouchSwipeEventHandler TouchSwipe;

	private Vector3 m_TouchStart;
	private bool m_Touching;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			m_TouchStart = Input.mousePosition;
			m_Touching = true;
		}
		if (m_Touching && Input.GetMouseButtonUp(0))
		{
			m_Touching = false;
			Vector3 delta = Input.mousePosition - m_TouchStart;
			if (Mathf.Abs(delta.x) >= MinSwipeDistance && Mathf.Abs(delta.x) > Mathf.Abs(delta.y) && TouchSwipe != null)
			{
				TouchSwipe(this, delta.x < 0 ? Swipe.Left : Swipe.Right);
			}
		}
	}
}
