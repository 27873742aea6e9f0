using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program as the example does, on saved data of its own (a fresh
/// PlayerPrefs folder), with the stand-ins back at their defaults.
/// </summary>
public abstract class SceneTest : IDisposable
{
	/// <summary>The offer-wall server stand-in, which the offer wall's requests are sent to.</summary>
	protected static readonly OfferWallServer Server;

	static SceneTest()
	{
		Server = Program.StartOfferWallServer();
	}

	protected readonly string PrefsFolder = Path.Combine(Path.GetTempPath(), "menus-test-" + Guid.NewGuid().ToString("N"));
	readonly CultureInfo m_Culture = CultureInfo.CurrentCulture;
	protected Driver Driver;

	protected SceneTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", PrefsFolder);
		AVMsgBox.Clear();
		AVApplication.Touchscreen = true;
		AVAndroidInterface.Online = true;
		AVAndroidInterface.AppUtility.InstalledApps.Clear();
		AVAndroidInterface.Advertising.DeviceId = Guid.NewGuid().ToString("N");
		AVAdvertisingManager.Instance.VideoReady = false;
		AVHouseAdManager.Manager.Slots.Clear();
		AVFacebookUnity.Instance.PageLiked = false;
		AVInAppUnity.Football7DaysPurchase.OnBought = null;
		GameConstants.CompileForAmazonAppStore = false;
		GameData.Playing = false;
		SaleManager.SaleDays = new[] { DayOfWeek.Saturday, DayOfWeek.Sunday };
		Engine.Reset();
	}

	protected Scene Scene { get { return Driver.Scene; } }

	/// <summary>Starts (or restarts) the program and runs its first second.</summary>
	protected void Start()
	{
		Engine.Reset();
		Driver = new Driver(Scene.Build());
		Engine.Run(1f, Driver.FrameTime);
	}

	/// <summary>Types the commands and returns the screen after the last.</summary>
	protected string Run(params string[] commands)
	{
		foreach (string command in commands) Driver.Execute(command);
		return Driver.ScreenText();
	}

	public void Dispose()
	{
		CultureInfo.CurrentCulture = m_Culture;
		Engine.Reset();
		if (Directory.Exists(PrefsFolder)) Directory.Delete(PrefsFolder, true);
	}
}
