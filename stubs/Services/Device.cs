// Stand-ins for the device: the Android plug-in (online state, installed apps, the offer-wall
// SDK session), the application's abilities and its dialog box. Settings: DEVICE_ONLINE=0 (offline),
// DEVICE_INSTALLED_APPS (comma-separated packages), DEVICE_TOUCHSCREEN=0 (no touchscreen).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AVAndroidInterface
{
	public static bool Online = Environment.GetEnvironmentVariable("DEVICE_ONLINE") != "0";

	public static bool isOnline()
	{
		return Online;
	}

	public static class AppUtility
	{
		public static readonly List<string> InstalledApps = new List<string>((Environment.GetEnvironmentVariable("DEVICE_INSTALLED_APPS") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

		public static bool CheckIfAppInstalled(string package)
		{
			return InstalledApps.Contains(package);
		}
	}

	/// <summary>The offer-wall SDK: it answers the game by SendMessage, as the native plug-in does.</summary>
	public static class Advertising
	{
		/// <summary>The device's advertising id: the offer-wall server keeps what it owes under it.</summary>
		public static string DeviceId = Guid.NewGuid().ToString("N");

		public static void CreateNativeXSession(string appId, string objectName, string method)
		{
			OfferWallServer server = OfferWallServer.Current;
			string session = server != null ? server.CreateSession(DeviceId) : string.Empty;
			GameObject.Find(objectName).SendMessage(method, session);
		}

		public static void GetAvailableCurrencies(string sessionId)
		{
			OfferWallServer server = OfferWallServer.Current;
			string balance = server != null ? server.TakeBalance(sessionId) : null;
			if (balance != null)
			{
				GameObject.Find("NativeXReward").SendMessage("ReceivedBalanceData", balance);
			}
		}
	}
}

public static class AVApplication
{
	public static bool Touchscreen = Environment.GetEnvironmentVariable("DEVICE_TOUCHSCREEN") != "0";

	public static bool HasTouchscreen()
	{
		return Touchscreen;
	}

	public static bool CanQuitToDesktop()
	{
		return true;
	}
}

public enum AVMsgBoxType
{
	OK,
	YES_NO
}

public enum AVMsgBoxResponse
{
	OK,
	YES,
	NO
}

/// <summary>The device's dialog box: boxes queue up; Answer closes the open one.</summary>
public static class AVMsgBox
{
	public class Box
	{
		public string Title;
		public string Message;
		public AVMsgBoxType Type;
		public Action<AVMsgBoxResponse> Response;
	}

	static readonly Queue<Box> s_Boxes = new Queue<Box>();

	public static Box Open
	{
		get { return s_Boxes.Count > 0 ? s_Boxes.Peek() : null; }
	}

	public static void Show(string title, string message)
	{
		Show(title, message, AVMsgBoxType.OK, null);
	}

	public static void Show(string title, string message, AVMsgBoxType type, Action<AVMsgBoxResponse> response)
	{
		s_Boxes.Enqueue(new Box { Title = title, Message = message, Type = type, Response = response });
		Debug.Log("Message box: " + title + ": " + message.Replace(Environment.NewLine, " "));
	}

	public static bool IsShowingDialog()
	{
		return s_Boxes.Count > 0;
	}

	public static void Answer(AVMsgBoxResponse response)
	{
		if (s_Boxes.Count == 0)
		{
			return;
		}
		Box box = s_Boxes.Dequeue();
		if (box.Response != null)
		{
			box.Response(box.Type == AVMsgBoxType.OK ? AVMsgBoxResponse.OK : response);
		}
	}

	public static void Clear()
	{
		s_Boxes.Clear();
	}
}
