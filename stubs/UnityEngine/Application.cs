// Stand-in for Unity's Application: an Android player; OpenURL and Quit are logged and kept.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool HasQuit { get; private set; }

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get { return PlayerPrefs.Folder; } }

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			HasQuit = true;
			Debug.Log("Application.Quit");
		}

		internal static void Reset()
		{
			OpenedURLs.Clear();
			HasQuit = false;
		}
	}
}
