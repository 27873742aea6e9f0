// Stand-in for Unity's Input: key presses and the mouse (one touch), fed by the example or a test
// through PressKey and the Mouse members below, read by the game for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static bool s_MouseDown, s_MouseUp;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }

		/// <summary>A key pressed: down for the next frame.</summary>
		public static void PressKey(KeyCode key) { s_Down.Add(key); }

		public static void MouseDown(Vector3 position) { mousePosition = position; s_MouseDown = true; }
		public static void MouseMove(Vector3 position) { mousePosition = position; }
		public static void MouseUp(Vector3 position) { mousePosition = position; s_MouseUp = true; }

		internal static void EndFrame()
		{
			s_Down.Clear();
			s_MouseDown = false;
			s_MouseUp = false;
		}

		internal static void Reset()
		{
			s_Down.Clear();
			s_MouseDown = s_MouseUp = false;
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
