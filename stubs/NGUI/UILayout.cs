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
	public virtual void Reposition()
	{
		Lay(new Vector3(cellWidth, 0f, 0f));
	}

	protected void Lay(Vector3 step)
	{
		int i = 0;
		foreach (Transform t in NGUITools.ActiveChildren(transform, sorted)) t.localPosition = new Vector3(step.x * i, step.y * i++, t.localPosition.z);
	}
}

/// <summary>Lays its rows out like a grid, stacked downwards cellHeight apart.</summary>
public class UITable : UIGrid
{
	public override void Reposition()
	{
		Lay(new Vector3(0f, -cellHeight, 0f));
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
