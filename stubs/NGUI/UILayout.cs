// Stand-ins for NGUI 2's UIGrid, UITable and UIDraggablePanel: they lay their active children out
// in rows, sorted by name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted = true;
	public bool repositionNow;

	void LateUpdate()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Places the active children in one row, cellWidth apart, in name order.</summary>
	public void Reposition()
	{
		int x = 0;
		foreach (Transform t in NGUITools.ActiveChildren(transform, sorted)) t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
	}
}

public class UITable : MonoBehaviour
{
	public float rowHeight = 100f;
	public bool sorted = true;
	public bool repositionNow;

	void LateUpdate()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Stacks the active children downwards in name order.</summary>
	public void Reposition()
	{
		int y = 0;
		foreach (Transform t in NGUITools.ActiveChildren(transform, sorted)) t.localPosition = new Vector3(0f, -rowHeight * y++, t.localPosition.z);
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	public Vector2 dragAmount { get; private set; }
	public void SetDragAmount(float x, float y, bool updateScrollbars) { dragAmount = new Vector2(x, y); }
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	internal static List<Transform> ActiveChildren(Transform parent, bool sorted)
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in parent) if (t.gameObject.activeSelf) list.Add(t);
		return sorted ? list.OrderBy(t => t.name, System.StringComparer.Ordinal).ToList() : list;
	}
}
