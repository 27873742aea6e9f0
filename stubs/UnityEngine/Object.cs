// Stand-in for Unity's UnityEngine.Object: names, Instantiate and Destroy. A destroyed object
// compares equal to null, as in Unity.
namespace UnityEngine
{
	public class Object
	{
		static int s_NextId = 1;
		readonly int m_Id = s_NextId++;
		internal bool m_Destroyed;
		string m_Name = string.Empty;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public int GetInstanceID() { return m_Id; }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return m_Id; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>A copy of a GameObject (or of a component's GameObject) with its children and components.</summary>
		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return go.Clone(null);
			if (original is Component c)
			{
				GameObject copy = c.gameObject.Clone(null);
				return copy.GetComponent(c.GetType());
			}
			Object o = (Object)original.MemberwiseClone();
			return o;
		}

		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go) go.DestroyNow();
			else if (obj is Transform t) t.gameObject.DestroyNow();
			else if (obj is Component c) c.gameObject.RemoveComponent(c);
			else obj.m_Destroyed = true;
		}
	}
}
