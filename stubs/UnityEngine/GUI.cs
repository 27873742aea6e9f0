// Stand-ins for Unity's immediate-mode GUI, Screen and QualitySettings: GUI draws nothing;
// GUI.Button is true when a click (mouse released) fell in its rect that frame.
namespace UnityEngine
{
	public class GUIStyle
	{
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			if (!Input.GetMouseButtonUp(0)) return false;
			Vector3 m = Input.mousePosition;
			return position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class QualitySettings
	{
		static int s_Level = 3;
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { s_Level = index; }
	}
}
