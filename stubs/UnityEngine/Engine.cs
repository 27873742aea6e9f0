// The engine stand-in's own entry: it keeps the scene's objects and runs frames the way Unity's
// player loop does (Start, Update, Invoke, coroutines, LateUpdate, end of frame). Not a Unity API:
// the example and the tests call RunFrame and Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Scheduled> s_Scheduled = new List<Scheduled>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		sealed class Scheduled
		{
			public float Time;
			public Action Action;
		}

		/// <summary>Forgets the whole scene and restarts the clock, input and saved-data cache.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) Object.Destroy(go);
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_Scheduled.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
			Application.Reset();
			Debug.Lines.Clear();
		}

		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static void Unregister(GameObject go) { s_Objects.Remove(go); }

		/// <summary>Every live object of the scene, in the order they were made.</summary>
		public static IEnumerable<GameObject> AllObjects() { return s_Objects.ToArray(); }

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void RunFrame(float dt = 1f / 30f)
		{
			Time.Advance(dt);
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (!mb.m_Started && IsRunning(mb))
				{
					mb.m_Started = true;
					CallMessage(mb, "Start", null);
				}
			}
			foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.m_Started && IsRunning(mb)) CallMessage(mb, "Update", null);
			foreach (Scheduled s in s_Scheduled.ToArray())
			{
				if (s.Time <= Time.time && s_Scheduled.Remove(s)) s.Action();
			}
			ResumeCoroutines(false);
			foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.m_Started && IsRunning(mb)) CallMessage(mb, "LateUpdate", null);
			// OnGUI is called once a frame here, while Unity calls it several times a frame, once
			// for each GUI event such as layout, repaint and each mouse event.
			foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.m_Started && IsRunning(mb)) CallMessage(mb, "OnGUI", null);
			ResumeCoroutines(true);
			Input.EndFrame();
		}

		/// <summary>Runs frames until seconds of simulated time have passed.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			float end = Time.time + seconds - dt / 2f;
			do { RunFrame(dt); } while (Time.time < end);
		}

		static bool IsRunning(MonoBehaviour mb) { return !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray())
			{
				foreach (Component c in go.m_Components.ToArray()) if (c is MonoBehaviour mb) list.Add(mb);
			}
			return list;
		}

		/// <summary>The app goes to the background and comes back: OnApplicationPause(true), then (false).</summary>
		public static void PauseAndResume()
		{
			// Only OnApplicationPause is sent here, with no frame run between the two calls, while
			// Unity also sends OnApplicationFocus when the app leaves and comes back.
			foreach (MonoBehaviour mb in LiveBehaviours()) if (IsRunning(mb)) CallMessage(mb, "OnApplicationPause", true);
			foreach (MonoBehaviour mb in LiveBehaviours()) if (IsRunning(mb)) CallMessage(mb, "OnApplicationPause", false);
		}

		// --- messages -------------------------------------------------------------------------

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			var key = (type, name + "/" + argCount);
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
			}
			s_Methods[key] = found;
			return found;
		}

		/// <summary>Calls a message method by name with no argument or one; false when there is none.</summary>
		internal static bool CallMessage(object target, string name, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), name, 1);
			if (m == null || value == null && m.GetParameters()[0].ParameterType.IsValueType) m = FindMethod(target.GetType(), name, 0) ?? m;
			if (m == null) return false;
			object result = Call(target, m, m.GetParameters().Length == 0 ? null : new[] { value });
			if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			return true;
		}

		internal static object Invoke(object target, string name)
		{
			MethodInfo m = FindMethod(target.GetType(), name, 0);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
				return null;
			}
			return Call(target, m, null);
		}

		static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// Rethrowing the inner exception keeps the script's own stack trace, and the
				// exception then leaves RunFrame and ends the frame, whereas Unity logs an
				// exception from a script and goes on with the rest of the frame.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		// --- coroutines and Invoke -------------------------------------------------------------

		internal static void Start(Coroutine c)
		{
			s_Coroutines.Add(c);
			Step(c);
		}

		static void Step(Coroutine c)
		{
			if (c.m_Done) return;
			bool more;
			try
			{
				more = c.m_Routine.MoveNext();
			}
			catch
			{
				c.m_Done = true;
				s_Coroutines.Remove(c);
				throw;
			}
			if (!more || c.m_Done)
			{
				c.m_Done = true;
				s_Coroutines.Remove(c);
				return;
			}
			object current = c.m_Routine.Current;
			c.m_Waiting = current;
			c.m_ResumeFrame = Time.frameCount + 1;
			if (current is WaitForSeconds w) c.m_ResumeTime = Time.time + w.m_Seconds;
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.m_Waiting;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= c.m_ResumeTime - 1e-5f;
			if (w is Coroutine nested) return nested.m_Done;
			if (w is WWW www) return www.isDone;
			return Time.frameCount >= c.m_ResumeFrame;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || !Ready(c, endOfFrame)) continue;
				Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (!ReferenceEquals(c.m_Owner, owner)) continue;
				c.m_Done = true;
				s_Coroutines.Remove(c);
			}
		}

		internal static void Schedule(float time, Action action)
		{
			s_Scheduled.Add(new Scheduled { Time = time, Action = action });
		}

		// --- the scene's wiring ----------------------------------------------------------------

		static IEnumerable<FieldInfo> InspectorFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
				}
			}
		}

		[ThreadStatic] static HashSet<Type> s_Filling;

		/// <summary>
		/// As a scene with every field wired would: each inspector field of an object type still
		/// unset gets a new blank object of its type named after the field, a child of the
		/// component's object; arrays left unset become empty.
		/// </summary>
		internal static void FillInspectorFields(Component c)
		{
			s_Filling ??= new HashSet<Type>();
			if (!s_Filling.Add(c.GetType())) return;
			try
			{
				// Unity's AddComponent leaves unset reference fields null at run time, but here
				// every GameObject.AddComponent fills them, including calls made by game code.
				foreach (FieldInfo f in InspectorFields(c.GetType()))
				{
					if (f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft == typeof(GameObject)) f.SetValue(c, Child(c, f.Name));
					else if (ft == typeof(Transform)) f.SetValue(c, Child(c, f.Name).transform);
					else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !s_Filling.Contains(ft))
						f.SetValue(c, Child(c, f.Name).AddComponent(ft));
					else if (typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						Object o = (Object)Activator.CreateInstance(ft);
						o.name = f.Name;
						f.SetValue(c, o);
					}
				}
			}
			finally
			{
				s_Filling.Remove(c.GetType());
			}
		}

		static GameObject Child(Component owner, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = owner.transform;
			return go;
		}

		internal static void CopyFields(object from, object to)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				// Every instance field is copied, private and NonSerialized ones too, while
				// Unity's Instantiate copies only serialized fields and leaves the rest at their
				// initial values.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.DeclaringType == typeof(MonoBehaviour) || f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Behaviour)) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					{
						object list = f.GetValue(from);
						f.SetValue(to, list == null ? null : Activator.CreateInstance(f.FieldType, list));
					}
					else if (f.FieldType.IsArray && f.GetValue(from) is Array a) f.SetValue(to, a.Clone());
					else f.SetValue(to, f.GetValue(from));
				}
			}
			if (from is Behaviour bf && to is Behaviour bt) bt.enabled = bf.enabled;
		}

		/// <summary>After Instantiate: links inside the copied hierarchy point at the copies.</summary>
		internal static void RemapFields(Object obj, Dictionary<Object, Object> map)
		{
			for (Type t = obj.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(obj);
					if (v is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(obj, copy);
					else if (v is IList list && !(v is Array && !typeof(Object).IsAssignableFrom(v.GetType().GetElementType())))
					{
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i] is Object lo && map.TryGetValue(lo, out Object lc)) list[i] = lc;
						}
					}
				}
			}
		}
	}
}
