// Stand-in for Unity's GameObject: components, active state with OnEnable/OnDisable, SendMessage
// and lookup by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		bool m_ActiveSelf = true;
		Transform m_Transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.Attach(this);
			m_Components.Add(m_Transform);
			Engine.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return !m_Destroyed && m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			bool after = activeInHierarchy;
			if (before != after) HierarchyActiveChanged(after);
		}

		internal void HierarchyActiveChanged(bool nowActive)
		{
			foreach (Component c in m_Components.ToArray())
			{
				if (c is MonoBehaviour mb) mb.ActiveChanged(nowActive);
			}
			foreach (Transform child in m_Transform.Children.ToArray())
			{
				if (child.gameObject.m_ActiveSelf) child.gameObject.HierarchyActiveChanged(nowActive);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			m_Components.Add(c);
			Engine.FillInspectorFields(c);
			if (c is MonoBehaviour mb && activeInHierarchy) mb.ActiveChanged(true);
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (c is MonoBehaviour mb) mb.Destroyed();
			m_Components.Remove(c);
			c.m_Destroyed = true;
		}

		internal void DestroyNow()
		{
			if (m_Destroyed) return;
			foreach (Transform child in m_Transform.Children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in m_Components.ToArray())
			{
				if (c is MonoBehaviour mb) mb.Destroyed();
				c.m_Destroyed = true;
			}
			m_Transform.parent = null;
			m_Destroyed = true;
			Engine.Unregister(this);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			if (m_Destroyed) return null;
			return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed);
		}

		public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.m_Components.OfType<T>());
			foreach (Transform child in go.m_Transform.Children) Collect(child.gameObject, includeInactive, found);
		}

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the named method on every MonoBehaviour of this object, as Unity does.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				if (Engine.CallMessage(c, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>The first active object with this name, as Unity's GameObject.Find.</summary>
		public static GameObject Find(string name)
		{
			// A name containing '/' is matched whole against each object's name here, whereas
			// Unity's Find reads it as a path through parents and children.
			return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.m_ActiveSelf = false;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			CloneInto(copy, map);
			foreach (KeyValuePair<Object, Object> pair in map) Engine.RemapFields(pair.Value, map);
			copy.m_ActiveSelf = m_ActiveSelf;
			if (copy.activeInHierarchy) copy.HierarchyActiveChanged(true);
			return copy;
		}

		void CloneInto(GameObject copy, Dictionary<Object, Object> map)
		{
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in m_Components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				Engine.CopyFields(c, cc);
				cc.Attach(copy);
				copy.m_Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in m_Transform.Children)
			{
				GameObject cg = new GameObject(child.name);
				cg.m_ActiveSelf = child.gameObject.m_ActiveSelf;
				cg.transform.parent = copy.transform;
				cg.transform.localPosition = child.localPosition;
				cg.transform.localScale = child.localScale;
				child.gameObject.CloneInto(cg, map);
			}
		}
	}
}
