/*
 * Builds each older class the way its caller does and drives frames, input and draw calls by hand.
 * The fixture records the screen size, the quality level and the resources root, and Dispose
 * restores them. Dispose also deletes the temporary resources folder when a test swapped one in,
 * and resets the engine on both sides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The older classes that stay in the build, each called the way its own caller calls it, on the
/// engine alone (no scene). The screen is 1280 by 1920, twice the design size.
/// </summary>
public class OlderClassesTests : IDisposable
{
	/// <summary>
	/// Field initialisers run before the constructor body, so these capture the size and quality
	/// from before the constructor changes them.
	/// </summary>
	readonly int m_Width = Screen.width, m_Height = Screen.height, m_Quality = QualitySettings.GetQualityLevel();
	readonly string m_Root = Resources.Root;

	public OlderClassesTests()
	{
		Engine.Reset();
		Screen.width = 1280;
		Screen.height = 1920;
		// Run after the size is set, so that WidthMultiplier, which the slider test uses, reflects
		// 1280 wide.
		DrawingSettings.DetectDimensions();
	}

	public void Dispose()
	{
		// The root differs only when a test created a temporary folder, so the shared root itself
		// is never deleted.
		if (Resources.Root != m_Root) Directory.Delete(Resources.Root, true);
		Resources.Root = m_Root;
		Screen.width = m_Width;
		Screen.height = m_Height;
		QualitySettings.SetQualityLevel(m_Quality);
		Engine.Reset();
	}

	class LoggedScreen : MenuScreen
	{
		readonly string m_Name;
		readonly List<string> m_Log;
		public LoggedScreen(string name, List<string> log) { m_Name = name; m_Log = log; }
		/// <summary>
		/// Push calls the base so the manager's own push handling still runs; the other overrides
		/// only log.
		/// </summary>
		public override void OnPush() { m_Log.Add(m_Name + " push"); base.OnPush(); }
		public override void OnPop() { m_Log.Add(m_Name + " pop"); }
		public override void OnActive() { m_Log.Add(m_Name + " active"); }
		public override void OnResign() { m_Log.Add(m_Name + " resign"); }
		public override void OnUpdate() { m_Log.Add(m_Name + " update"); }
		public override void OnDraw() { m_Log.Add(m_Name + " draw"); }
	}

	[Fact]
	public void ScreenManagerRunsOnlyTheTopScreenAndReactivatesTheOneUnder()
	{
		List<string> log = new List<string>();
		MenuScreenManager manager = new MenuScreenManager();
		manager.RegisterScreen(new LoggedScreen("A", log));
		manager.RegisterScreen(new LoggedScreen("B", log));
		manager.OnUpdate();
		manager.OnDraw();
		manager.DestroyScreen();
		manager.OnUpdate();
		manager.OnDraw();
		// Registering B resigns A before B is pushed. Only the top screen updates and draws, and
		// destroying B reactivates A.
		Assert.Equal("A push, A resign, B push, B update, B draw, B pop, A active, A update, A draw", string.Join(", ", log));
	}

	[Fact]
	public void MainScreenPlayButtonStartsARunWhenTheClickIsReleased()
	{
		GameData.Playing = false;
		MenuScreenMain main = new MenuScreenMain { tex_Logo = new Texture2D(615, 299), TempleRunObject = new GameObject("TempleRun").AddComponent<csTempleRun>() };
		MenuScreenManager manager = new MenuScreenManager();
		manager.RegisterScreen(main);
		// The play button spans 530 to 774 from the top; the mouse's y is from the bottom.
		Vector3 play = new Vector3(640, 1920 - 600);
		Input.MouseDown(play);
		Engine.RunFrame();
		manager.OnDraw();
		// Pressing alone does not start the run; the start waits for the release on the button.
		Assert.False(GameData.Playing);
		Input.MouseUp(play);
		manager.OnDraw();
		Assert.True(GameData.Playing);
		Assert.Contains("New run started", Debug.Lines);
	}

	[Theory]
	[InlineData(640, 635, 0.5f)]
	[InlineData(1060, 700, 1f)]
	[InlineData(640, 555, 0.3f)]
	public void SliderTurnsATouchOnItsPaddedTrackIntoAValue(float x, float y, float value)
	{
		// As the options screen builds it: 387 by 35 at y 300, centred; it spans 253 to 1027 by 600 to 670.
		float sliderWidth = 387f * DrawingSettings.WidthMultiplier;
		GUISlider slider = new GUISlider(new SmartTexture2D(), new SmartTexture2D(), new Rect(Screen.width / 2 - sliderWidth / 2, 300, 387, 35));
		slider.sliderPos = 0.3f;
		slider.UpdateSlider(new Vector2(x, y));
		// x 640 is the track's centre (0.5), and x 1060, past the right end at 1027, clamps to 1.
		// y 700 lies 30 px below the track yet still counts, while y 555 lies 45 px above it and
		// leaves 0.3 as it was.
		Assert.Equal(value, slider.sliderPos, 4);
	}

	[Fact]
	public void SmartTextureLoadsTheSdArtAtTheLowestQualityAndReloadsAfterUnload()
	{
		Resources.Root = Directory.CreateTempSubdirectory("older-classes-").FullName;
		WritePng("Menu/Logo", 64, 32);
		WritePng("Menu/Logo-sd", 32, 16);
		// At quality 0 the "-sd" file is loaded, at half the size, so SizeMultiplier is 2. The
		// texture is cached until Unload.
		QualitySettings.SetQualityLevel(0);
		SmartTexture2D tex = new SmartTexture2D("Menu/Logo");
		Texture2D sd = tex.Texture;
		Assert.Equal(32, sd.width);
		Assert.Same(sd, tex.Texture);
		Assert.Equal(2f, tex.SizeMultiplier);
		tex.Unload();
		QualitySettings.SetQualityLevel(3);
		// After Unload, the next read reloads the texture at the current quality, which picks the
		// full-size file.
		Assert.Equal(64, tex.Texture.width);
	}

	static void WritePng(string path, int width, int height)
	{
		string file = Path.Combine(Resources.Root, path + ".png");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		// Width and height are each cast to a single byte, so sizes must stay below 256.
		File.WriteAllBytes(file, new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, (byte)width, 0, 0, 0, (byte)height, 8, 6, 0, 0, 0 });
	}

	[Fact]
	public void MeshFloatBobsAroundItsStartingHeightAfterTwoSecondsFollowingItsParentAcross()
	{
		GameObject car = new GameObject("Car");
		car.transform.position = new Vector3(3, 0, 4);
		GameObject mesh = new GameObject("Mesh");
		mesh.transform.parent = car.transform;
		mesh.transform.localPosition = new Vector3(1, 1, 0);
		mesh.AddComponent<MeshFloat>();
		// Four frames of 0.5 s make 2 s. The mesh then sits at the parent's (3,0,4) plus its local
		// (1,1,0).
		for (int i = 0; i < 4; i++) Engine.RunFrame(0.5f);
		Assert.Equal(new Vector3(4, 1, 4), mesh.transform.position);
		car.transform.position = new Vector3(5, 10, 7);
		for (int i = 0; i < 2; i++) Engine.RunFrame(0.5f);
		// X and z follow the parent, but y bobs about the starting world height of 1 rather than
		// the parent's new 10.
		Assert.Equal(new Vector3(5, 1 + Mathf.Sin(15f) * 0.02f, 7), mesh.transform.position);
	}
}
