using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene, starts the offer-wall server stand-in (the offer wall's requests
/// go to it, not to the real host), runs the first second, then reads one command a line.
/// </summary>
public static class Program
{
	public static void Main()
	{
		using (StartOfferWallServer())
		{
			Driver driver = new Driver(Scene.Build());
			Engine.Run(1f, Driver.FrameTime);
			Console.Write(driver.ScreenText());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				bool running = driver.Execute(line);
				Console.Write(driver.ScreenText());
				if (!running) break;
			}
		}
	}

	/// <summary>Starts the offer-wall server stand-in and sends the offer wall's requests to it.</summary>
	public static OfferWallServer StartOfferWallServer()
	{
		OfferWallServer server = OfferWallServer.Start();
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "https://api.w3i.com=" + server.BaseUrl);
		return server;
	}
}
