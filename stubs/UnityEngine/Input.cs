// Stand-in for Unity's Input: keys and the mouse (one touch), fed by the example or a test
// through the Press/Move members below, read by the game for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		static bool s_MouseDown, s_MouseHeld, s_MouseUp;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return 0; } }
		public static bool multiTouchEnabled { get; set; }

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && s_MouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }

		/// <summary>A key pressed and released: down for the next frame, up for the one after.</summary>
		public static void PressKey(KeyCode key) { s_Down.Add(key); s_Held.Add(key); }

		public static void MouseDown(Vector3 position) { mousePosition = position; s_MouseDown = true; s_MouseHeld = true; }
		public static void MouseMove(Vector3 position) { mousePosition = position; }
		public static void MouseUp(Vector3 position) { mousePosition = position; s_MouseUp = true; s_MouseHeld = false; }

		internal static void EndFrame()
		{
			s_Up.Clear();
			foreach (KeyCode k in s_Down) { s_Held.Remove(k); s_Up.Add(k); }
			s_Down.Clear();
			s_MouseDown = false;
			s_MouseUp = false;
		}

		internal static void Reset()
		{
			s_Down.Clear(); s_Held.Clear(); s_Up.Clear();
			s_MouseDown = s_MouseHeld = s_MouseUp = false;
			mousePosition = Vector3.zero;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}
}
