/*
 * Parses one command per call, acts on the scene through Find, the input calls or the message box,
 * then steps the engine by whole frames of FrameTime, so a command's effects have run before
 * ScreenText reads them. ScreenText looks only at objects active in the hierarchy and lists the
 * shown menus, tappable buttons, label texts, sprite names, running tweens and any open box.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Runs the scene from typed commands and shows the screen as text: the menus shown (top first),
/// the buttons that can be tapped, the visible labels and sprites, and the open message box.
/// </summary>
public class Driver
{
	/// <summary>
	/// One frame is a thirtieth of a second, about 33 ms; every command that moves time steps the
	/// engine in frames of this length.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	public readonly Scene Scene;

	public Driver(Scene scene)
	{
		Scene = scene;
	}

	/// <summary>Does one command; false when the program has ended.</summary>
	public bool Execute(string line)
	{
		// Splits into at most two parts, the command word and the rest, so a name with spaces
		// stays one argument; a blank line does nothing and keeps the program running.
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0].ToLowerInvariant())
		{
			case "tap":
				GameObject target = Find(arg);
				if (target == null) Console.WriteLine("nothing named " + arg + " on the screen");
				else target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				// The frame runs even when no object was found, so a mistyped name still advances
				// time by one frame.
				Engine.RunFrame(FrameTime);
				break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(arg, true, out key)) Console.WriteLine("no key " + arg);
				else Input.PressKey(key);
				Engine.RunFrame(FrameTime);
				Engine.RunFrame(FrameTime);
				break;
			case "swipe":
				// Only "left", in any case, swipes left; any other argument, even an empty one,
				// swipes right. On a 640 by 960 screen a left swipe presses at x 320, moves to 220
				// and lifts at 120, all at y 480, with one frame per step.
				float dx = arg.Equals("left", StringComparison.OrdinalIgnoreCase) ? -200f : 200f;
				Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
				Input.MouseDown(centre);
				Engine.RunFrame(FrameTime);
				Input.MouseMove(centre + new Vector3(dx / 2f, 0f, 0f));
				Engine.RunFrame(FrameTime);
				Input.MouseUp(centre + new Vector3(dx, 0f, 0f));
				Engine.RunFrame(FrameTime);
				break;
			case "wait":
				float seconds;
				// The invariant culture makes "0.5" parse the same under any system locale.
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Console.WriteLine("wait takes seconds");
				else Engine.Run(seconds, FrameTime);
				break;
			case "answer":
				// Only "yes", in any case, answers YES; every other argument answers NO.
				AVMsgBox.Answer(arg.Equals("yes", StringComparison.OrdinalIgnoreCase) ? AVMsgBoxResponse.YES : AVMsgBoxResponse.NO);
				Engine.RunFrame(FrameTime);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: tap NAME, key NAME, swipe Left|Right, wait SECONDS, answer YES|NO, quit");
				break;
		}
		// A command can also end the program by making the application quit, not only through
		// quit.
		return !Application.HasQuit;
	}

	/// <summary>The object of that name that can be tapped: visible, in the topmost menu shown first.</summary>
	public GameObject Find(string name)
	{
		// Names must match exactly, and objects under an inactive parent are skipped.
		List<GameObject> found = Engine.AllObjects().Where(g => g.name == name && g.activeInHierarchy).ToList();
		foreach (IMenu menu in Scene.Manager.Menus)
		{
			GameObject inMenu = found.FirstOrDefault(g => g.transform.IsChildOf(menu.transform));
			if (inMenu != null) return inMenu;
		}
		// A match under none of the manager's menus is taken next; the result is null when no
		// active object has the name.
		return found.FirstOrDefault();
	}

	public string ScreenText()
	{
		StringBuilder text = new StringBuilder();
		text.AppendLine("== screen ==");
		IEnumerable<IMenu> shown = Scene.Manager.Menus.Where(m => m.IsPanelShowing());
		text.AppendLine("menus: " + string.Join(", ", shown.Select(m => m.name)));
		List<GameObject> visible = Engine.AllObjects().Where(g => g.activeInHierarchy).ToList();
		text.AppendLine("buttons: " + string.Join(", ", visible.Where(g => g.GetComponent<ButtonEventHandler>() != null).Select(g => g.name)));
		foreach (GameObject go in visible)
		{
			UILabel label = go.GetComponent<UILabel>();
			// Empty labels are left out, and line breaks become " / " so that each label stays on
			// one output line.
			if (label != null && label.text.Length > 0) text.AppendLine("  " + go.name + ": " + label.text.Replace(Environment.NewLine, " / "));
		}
		text.AppendLine("sprites: " + string.Join(", ", visible.Select(g => g.GetComponent<UISprite>())
			.Where(s => s != null && s.spriteName.Length > 0).Select(s => s.name + "=" + s.spriteName)));
		text.AppendLine("moving: " + string.Join(", ", visible.SelectMany(g => g.GetComponents<UITweener>()).Where(t => t.enabled).Select(t => t.name + "(" + t.GetType().Name + ")")));
		AVMsgBox.Box box = AVMsgBox.Open;
		if (box != null) text.AppendLine("box: " + box.Title + ": " + box.Message.Replace(Environment.NewLine, " ") + " [" + box.Type + "]");
		if (Application.HasQuit) text.AppendLine("(the program has quit)");
		return text.ToString();
	}
}
