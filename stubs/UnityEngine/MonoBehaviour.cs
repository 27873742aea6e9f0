// Stand-in for Unity's MonoBehaviour: the Awake/OnEnable/Start/Update/OnDisable/OnDestroy messages,
// coroutines and Invoke, all driven by Engine.RunFrame.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;

		internal void ActiveChanged(bool nowActive)
		{
			if (nowActive)
			{
				if (!m_Awoken)
				{
					m_Awoken = true;
					Engine.CallMessage(this, "Awake", null);
				}
				if (enabled && !m_Destroyed) Engine.CallMessage(this, "OnEnable", null);
			}
			else
			{
				if (enabled) Engine.CallMessage(this, "OnDisable", null);
				StopAllCoroutines();
			}
		}

		internal void EnabledChanged(bool nowEnabled)
		{
			Engine.CallMessage(this, nowEnabled ? "OnEnable" : "OnDisable", null);
		}

		internal void Destroyed()
		{
			if (gameObject.activeInHierarchy && enabled) Engine.CallMessage(this, "OnDisable", null);
			StopAllCoroutines();
			if (m_Awoken) Engine.CallMessage(this, "OnDestroy", null);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// Starts even when the object is inactive in this stub; Unity logs an error and starts
			// nothing.
			Coroutine c = new Coroutine(this, routine);
			Engine.Start(c);
			return c;
		}

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(Time.time + time, delegate { if (this) Engine.Invoke(this, methodName); });
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A running coroutine: its owner, the routine and what it waits on.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal object m_Waiting;
		internal float m_ResumeTime;
		internal int m_ResumeFrame;
		internal bool m_Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Routine = routine; }
	}
}
