// Stand-in for Unity's Application: OpenURL and Quit are logged and kept.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool HasQuit { get; private set; }

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			// The program runs on, unlike a Unity player, which exits.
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
