// Stand-ins for Unity's Animation (named clips with their states), Animator and AudioSource:
// they keep what is played; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public AnimationClip clip;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		/// <summary>The clip last played, or null.</summary>
		public string playing { get; private set; }

		public AnimationState this[string name] { get { m_States.TryGetValue(name, out AnimationState s); return s; } }

		public void AddClip(AnimationClip clip, string newName) { m_States[newName] = new AnimationState { name = newName, clip = clip }; }

		public bool Play(string animation)
		{
			if (!m_States.ContainsKey(animation)) return false;
			playing = animation;
			return true;
		}

	}

	public class Animator : Behaviour
	{
		/// <summary>The state last played, or null.</summary>
		public string playing { get; private set; }
		public void Play(string stateName) { playing = stateName; }
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { }
	}
}
