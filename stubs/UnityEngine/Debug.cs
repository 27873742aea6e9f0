// Stand-in for Unity's Debug: each line goes to standard output and is kept in Lines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>What the program logged, oldest first (not a Unity API).</summary>
		public static readonly List<string> Lines = new List<string>();

		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			Lines.Add(line);
			Console.WriteLine("log: " + line);
		}

		public static void Log(object message) { Write(string.Empty, message); }
		public static void LogWarning(object message) { Write("warning: ", message); }
		public static void LogError(object message) { Write("error: ", message); }
		public static void Break() { Write("break: ", "Debug.Break (the editor would pause)"); }
	}
}
