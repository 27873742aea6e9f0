// Stand-in for Unity's Transform: parent and children, local and world position (scale and
// offset; no rotation), FindChild.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform m_Parent;
		internal readonly List<Transform> Children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (ReferenceEquals(m_Parent, value)) return;
				bool before = gameObject.activeInHierarchy;
				if ((object)m_Parent != null) m_Parent.Children.Remove(this);
				// Unlike Unity, whose parent setter keeps the world position by changing
				// localPosition, this stub keeps localPosition, so the world position follows the
				// new parent.
				m_Parent = (object)value == null ? null : value;
				if (m_Parent != null) m_Parent.Children.Add(this);
				bool after = gameObject.activeInHierarchy;
				if (before != after && gameObject.activeSelf) gameObject.HierarchyActiveChanged(after);
			}
		}

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, localPosition); }
			set
			{
				if (m_Parent == null) { localPosition = value; return; }
				Vector3 s = m_Parent.lossyScale;
				Vector3 d = value - m_Parent.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		/// <summary>A direct child by name, or a path of names separated by '/'.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.Children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t.m_Parent) if (ReferenceEquals(t, other)) return true;
			return false;
		}

		public IEnumerator GetEnumerator() { return Children.ToArray().GetEnumerator(); }
	}
}
