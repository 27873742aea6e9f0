/*
 * Runs the game's menus, the in-run HUD, the pause and game-over screens, the upgrade store and
 * the coin-purchase flow, using fields inherited from MenuSysData and shared static holders such
 * as GUIGameover, GUIPause and GameData. Construct* methods build control trees and pixel rects
 * scaled by the DrawingSettings multipliers. Open* methods set GameData.GameState, build their
 * screen on first use and copy persisted PlayerData values into the GameData working copies. Most
 * button handlers first refresh house-ad data, return while a fullscreen ad is showing and ask the
 * in-app service for completed purchases before switching screen. Update* methods advance
 * per-frame state, OnGUI* methods draw it, and coroutines run timed effects such as the character
 * carousel, tutorial arrows and the resume countdown.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class MenuSys : MenuSysData
{
	/// <summary>
	/// Font style and full-screen label for the resume countdown; PlayCountdownTimer builds them on
	/// its first run and reuses them for every later countdown.
	/// </summary>
	GUIStyle m_CountdownTimerStyle;
	GUILabelControl m_CountdownTimerControl;
	/// <summary>
	/// Position in the game-over character carousel, 0–9 in carousel order. From 5 up this differs
	/// from PlayerData.SkinSelected, which follows store order; ShowCurrentSkinInCharacterSelect
	/// and UpdateCharacterSkin convert between the two.
	/// </summary>
	int m_CurrentSelectedSkin;
	/// <summary>
	/// Number of carousel animations in progress. MoveCurrentSkinSelection returns at once while
	/// this is above zero, so taps, keys or swipes that arrive during an animation are dropped, not
	/// queued.
	/// </summary>
	int moving;
	/// <summary>
	/// Set when the death menu opens so that pending ShowTutorialArrow coroutines stop; cleared
	/// again by OnPlayPressed and OnRunAgainPressed.
	/// </summary>
	bool cancelArrows;
	/// <summary>
	/// Seconds the current tutorial card stays fully visible; once it reaches zero, UpdateHUD
	/// starts fading TutorialAlpha.
	/// </summary>
	float m_TutorialDisplayTime;
	/// <summary>
	/// One flag per tutorial card so each card triggers once per run; OnPlayPressed and
	/// OnRunAgainPressed reset all six.
	/// </summary>
	bool m_TutorialChavBashShown;
	bool m_TutorialJumpShown;
	bool m_TutorialSlideShown;
	bool m_TutorialCornersShown;
	bool m_TutorialLeanShown;
	bool m_TutorialMultiplierShown;
	static SmartTexture2D m_LinkCursor;
	/// <summary>
	/// True while CheckForPurchases(float) waits out its interval, which limits purchase checks to
	/// one per interval.
	/// </summary>
	protected bool m_WaitingOnPurchaseCheck;

	#region public functions

	/// <summary>
	/// Fades the achievement icon in over half a second, holds it for three seconds, then fades it
	/// out. Alpha is sin(timer * 3.14): at timer 0.25 it is about 0.71, and at 0.5 it is close to
	/// 1. A call made while one is already showing returns at once.
	/// </summary>
	public IEnumerator ShowAchievement()
	{
		if( m_AchievementShowing == true ) yield break;
		m_AchievementShowing = true;
		
		float timer = 0.0f;
		
		while (timer <= 0.5f)
		{
			timer += Time.deltaTime;
			AchievementControl.Alpha = Mathf.Sin( timer * 3.14f );
			yield return new WaitForEndOfFrame();
		}

		// The loop can stop just past 0.5, where the sine is slightly below 1, so full opacity is
		// forced for the hold.
		AchievementControl.Alpha = 1.0f;

		yield return new WaitForSeconds( 3.0f );

		// timer is not reset, so this loop carries on along the same sine from about 0.5 to 1.0,
		// and alpha falls from about 1 back to near 0.
		while (timer <= 1.0f)
		{
			timer += Time.deltaTime;
			AchievementControl.Alpha = Mathf.Sin( timer * 3.14f );
			yield return new WaitForEndOfFrame();
		}
		
		m_AchievementShowing = false;
	}

	/// <summary>
	/// Starts the standard three-second countdown; OnResumePressed calls this after the pause
	/// screen is left.
	/// </summary>
	void PlayCountdownTimer()
	{
		StartCoroutine(PlayCountdownTimer(3.0f));
	}

	/// <summary>
	/// Counts down in real frames while GameData.IsPaused holds gameplay still, and shows
	/// (int)(remaining + 1) as the digit. With 2.4 s left it shows "3", and with 0.5 s left it
	/// shows "1". On the final frame the remaining time has just dropped below zero, so "0" is
	/// shown before the loop ends.
	/// </summary>
	IEnumerator PlayCountdownTimer(float time)
	{
		var m_CountdownTimer = time;

		// The style and label are built only once, because the font lookup and control creation
		// are not needed again for later countdowns.
		if ( m_CountdownTimerControl == null )
		{
			m_CountdownTimerStyle = new GUIStyle();
			m_CountdownTimerStyle.font = AVFontManager.Manager.GetFont( "", 70 );
			m_CountdownTimerStyle.alignment = TextAnchor.MiddleCenter;
			m_CountdownTimerStyle.normal.textColor = Color.white;
			
			m_CountdownTimerControl = new GUILabelControl( "3", new Rect( 0, 0, Screen.width, Screen.height), m_CountdownTimerStyle );
		}

		m_CountdownTimerControl.Active = true;
		// Set before the loop and cleared after it, so gameplay stays paused for the whole
		// countdown even though GameState is already Playing.
		GameData.IsPaused = true;

		while (m_CountdownTimer >= 0)
		{
			m_CountdownTimer -= Time.deltaTime;
			m_CountdownTimerControl.DrawText = ( (int) ( m_CountdownTimer + 1 ) ).ToString();
			// The label's layout is refreshed every frame because its text changes; OnGUIPlaying
			// draws it.
			m_CountdownTimerControl.OnUpdate( m_ScreenRect );
			yield return new WaitForEndOfFrame();
		}

		GameData.IsPaused = false;
		m_CountdownTimerControl.Active = false;
    }

	#endregion //public functions
	

	#region private

#region monobehaviour
	
	void Awake()
	{
		// Published in Awake so that other components can reach this instance from their own
		// Start, which the engine runs after every Awake.
		Instance = this;
	}
	
	void Start()
	{
		// Must run before anything reads DrawingSettings.HeightMultiplier or WidthMultiplier,
		// because every Construct* method scales its rects by them.
		DrawingSettings.DetectDimensions();
		// The engine allows no Screen access in a field initializer, so the speed is set here.
		m_BackBarSpeed = Screen.height*3;
	
		// Saved progress is loaded before achievements so both are ready before any menu opens.
		GameData.LoadSavedData();
		AchievementData.LoadAchievements();
	}
	
#endregion
	
#region construction
	
	void UpdateSkins() {
		
		// Until ConstructStore has run the buttons do not exist, so the method returns instead of
		// writing to them.
		if (StoreTextures.Constructed == false) { return; }
		
		StoreButtonSkinA.Level = 1;
		StoreButtonSkinB.Level = PlayerData.SkinBUnlocked;
		StoreButtonSkinC.Level = PlayerData.SkinCUnlocked;
		StoreButtonSkinD.Level = PlayerData.SkinDUnlocked;
		StoreButtonSkinE.Level = PlayerData.SkinEUnlocked;
		StoreButtonSkinF.Level = PlayerData.SkinFUnlocked;
		StoreButtonSkinG.Level = PlayerData.SkinGUnlocked;
		StoreButtonSkinH.Level = PlayerData.SkinHUnlocked;
		StoreButtonSkinI.Level = PlayerData.SkinGirlUnlocked;
		StoreButtonSkinJ.Level = PlayerData.SkinNinjaUnlocked;
		
		switch(PlayerData.SkinSelected){
			case 0:StoreButtonSkinA.Level=2;break;
			case 1:StoreButtonSkinB.Level=2;break;
			case 2:StoreButtonSkinC.Level=2;break;
			case 3:StoreButtonSkinD.Level=2;break;
			case 4:StoreButtonSkinE.Level=2;break;
			case 5:StoreButtonSkinF.Level=2;break;
			case 6:StoreButtonSkinG.Level=2;break;
			case 7:StoreButtonSkinH.Level=2;break;
			case 8:StoreButtonSkinI.Level=2;break;
			case 9:StoreButtonSkinJ.Level=2;break;
		}
		
		// Button A is left out of the count, so equipping the default skin never counts towards
		// the skin achievements.
		int skinsUnlocked = 0;
		if (StoreButtonSkinB.Level > 0) { ++skinsUnlocked; }
		if (StoreButtonSkinC.Level > 0) { ++skinsUnlocked; }
		if (StoreButtonSkinD.Level > 0) { ++skinsUnlocked; }
		if (StoreButtonSkinE.Level > 0) { ++skinsUnlocked; }
		if (StoreButtonSkinF.Level > 0) { ++skinsUnlocked; }
		if (StoreButtonSkinG.Level > 0) { ++skinsUnlocked; }
		if (StoreButtonSkinH.Level > 0) { ++skinsUnlocked; }
		if (StoreButtonSkinI.Level > 0) { ++skinsUnlocked; }
		if (StoreButtonSkinJ.Level > 0) { ++skinsUnlocked; }
		if (skinsUnlocked > 0) { AchievementData.Achievements[26].Progress = 1; }
		if (skinsUnlocked > 1) { AchievementData.Achievements[29].Progress = 1; }
		if (skinsUnlocked > 3) { AchievementData.Achievements[30].Progress = 1; }
	}

	/// <summary>
	/// Sizes the 615×299 logo by the height multiplier; if that is wider than the screen, it sizes
	/// it by the width multiplier instead. For example, a HeightMultiplier of 2 gives a width of
	/// 1230, which on a 1080-pixel-wide screen falls back to WidthMultiplier. The rect is centred
	/// horizontally, 10 scaled units from the top.
	/// </summary>
	void ConstructLogoRect()
	{
		float logoWidth = 615.0f * DrawingSettings.HeightMultiplier;
		float logoHeight = 299.0f * DrawingSettings.HeightMultiplier;
		
		if( logoWidth > Screen.width )
		{
			logoWidth = 615.0f * DrawingSettings.WidthMultiplier;
			logoHeight = 299.0f * DrawingSettings.WidthMultiplier;
		}
		
		m_LogoRect = new Rect( Screen.width / 2 - logoWidth / 2, 10 * DrawingSettings.HeightMultiplier, logoWidth, logoHeight );
	}

	/// <summary>
	/// Builds the three option sliders. It is called once, from OpenOptions, while
	/// m_SensitivitySlider is still null. The slider x positions are centred using the scaled
	/// slider width.
	/// </summary>
	void ConstructOptions()
	{
		ConstructOptionsTextures();
		
		float sliderWidth = 387.0f * DrawingSettings.WidthMultiplier;
		m_SensitivitySlider = new GUISlider( m_SliderTexture, m_SliderThumbTexture, new Rect( Screen.width / 2 - sliderWidth / 2, 300, 387, 35 ) );
		m_SoundSlider = new GUISlider( m_SliderTexture, m_SliderThumbTexture, new Rect( Screen.width / 2 - sliderWidth / 2, 500, 387, 35 ) );
		m_MusicSlider = new GUISlider( m_SliderTexture, m_SliderThumbTexture, new Rect( Screen.width / 2 - sliderWidth / 2, 700, 387, 35 ) );
		
		UpdateButtonText();
		
		// The chained assignment copies the persisted setting into both the GameData working value
		// and the slider position.
		m_SensitivitySlider.sliderPos = GameData.OptionSensitivity = PlayerData.Sensitivity;
		m_MusicSlider.sliderPos = GameData.OptionMusicVolume = PlayerData.Music;
		m_SoundSlider.sliderPos = GameData.OptionSoundVolume = PlayerData.Sound;
	}

	/// <summary>
	/// Lays out the main menu as one tree rooted at the Play button. Store, More Coins and the two
	/// small buttons are children, so their rects are offsets from Play and the whole group moves
	/// with it.
	/// </summary>
	void ConstructMainMenuButtons()
	{
		AVScaleType scaleDir = AVScaleType.Width;

		m_MainMenuButtonGap = 5 * DrawingSettings.HeightMultiplier;
		m_MainMenuButtonWidth = ButtonTargetWidth * DrawingSettings.HeightMultiplier;
		m_MainMenuButtonHeight = 122 * DrawingSettings.HeightMultiplier;
		m_MainMenuButtonXPos = Screen.width / 2 - m_MainMenuButtonWidth / 2;
		m_MainMenuButtonStartHeight = 300 * DrawingSettings.HeightMultiplier;

		// The Play button is anchored bottom-centre, and its negative y lifts it above the bottom
		// edge; on Android it sits 80 units higher.
		if (Application.platform == RuntimePlatform.Android ) {
			m_GUIMainMenuPlayButton = new GUIButtonControl( ButtonStyles.Play, "", new Rect( 0, -330.0f, 370, 122 ), OnPlayPressed, scaleDir);
		} else {
			m_GUIMainMenuPlayButton = new GUIButtonControl( ButtonStyles.Play, "", new Rect( 0, -250.0f, 370, 122 ), OnPlayPressed, scaleDir);
		}
		m_GUIMainMenuPlayButton.Anchor = new Vector2( 0.5f, 1 );
		m_GUIMainMenuStoreButton = (GUIButtonControl)m_GUIMainMenuPlayButton.AddChild(new GUIButtonControl( ButtonStyles.Store, "", new Rect( 0, 115, 370, 122 ), OnMenuStorePressed, scaleDir));
		m_GUIMainMenuMoreCoinsButton = (GUIButtonControl)m_GUIMainMenuPlayButton.AddChild(new GUIButtonControl( ButtonStyles.MoreCoins, "", new Rect( 0, 230, 370, 122 ), OnMoreCoinsPressed, scaleDir));
		// The left small button (x -250) uses the Achievements style and handler, and the right
		// one (x 250) uses the Settings ones, whatever their field names say.
		m_GUIMainMenuSettingsButton = (GUIButtonControl)m_GUIMainMenuPlayButton.AddChild(new GUIButtonControl( ButtonStyles.Achievements, "", new Rect( -250, 230, 140, 122  ), OnAchievementsPressed, scaleDir, new Vector2( 0.5f, 0.0f )));
		m_GUIMainMenuStatsButton = (GUIButtonControl)m_GUIMainMenuPlayButton.AddChild(new GUIButtonControl( ButtonStyles.Settings, "", new Rect( 250, 230, 140, 122 ), OnSettingsPressed, scaleDir, new Vector2( 0.5f, 0.0f )));
		
		
		float titleWidth = 344.0f * DrawingSettings.HeightMultiplier;
		float titleHeight = 72.0f * DrawingSettings.HeightMultiplier;
		
		StatisticsTitleRect = new Rect( Screen.width / 2 - titleWidth / 2, 30 * DrawingSettings.HeightMultiplier, titleWidth, titleHeight );
		
		float pauseTitleWidth = 235.0f * DrawingSettings.HeightMultiplier;
		float pauseTitleHeight = 72.0f * DrawingSettings.HeightMultiplier;
		
		PauseTitleRect = new Rect( Screen.width / 2 - pauseTitleWidth / 2, 30 * DrawingSettings.HeightMultiplier, pauseTitleWidth, pauseTitleHeight );
		
		// Anchored to the bottom-right corner; ShowAchievement animates its alpha.
		AchievementControl = new GUITextureControl( AchievementIcon, new Rect( -10, -150, 78, 75 ), AVScaleType.Height, new Vector2( 1, 1 ));
		// One back button, anchored bottom-left, shared by the statistics, options, store and
		// more-coins screens.
		m_ControlBackButton = new GUIButtonControl( StyleBackButton, "", new Rect( 15, -15, 140, 122 ), OnBackPressed, AVScaleType.Width, new Vector2( 0, 1 ));
	}
	
	/// <summary>
	/// Builds the scrolling statistics and achievements page. It is called on the first
	/// OpenStatistics, detected by TextureControlTitle still being null.
	/// </summary>
	void ConstructAchievements()
	{
			
		GUIAchievements.TextureControlTitle = new GUITextureControl( GUIAchievements.TextureTitle, new Rect( 0, 10, 569, 65 ), AVScaleType.Width, new Vector2( 0.5f, 0.0f ));
		
		int numAchievements = AchievementData.Achievements.Length;
		GUIAchievements.StyleAchievementTitleText.font = AVFontManager.Manager.GetFont( "", 48 );
		GUIAchievements.StyleAchievementStatText.font = AVFontManager.Manager.GetFont( "", 48 );
		GUIAchievements.StyleAchievementDescriptionText.font = AVFontManager.Manager.GetFont( "", 30 );
		// Content height is 100 per achievement plus 410 for the statistics block above the list;
		// for example, 20 achievements give 2410.
		GUIAchievements.RectAchievements = new GUIScrollViewControl( new Rect( 0, 100, 640, 730 ), new Rect( 0, 0, 600, numAchievements * 100 + 410 ), AVScaleType.Height );
		GUIAchievements.RectAchievements.Anchor = new Vector2( 0.5f, 0.0f );
		
		float yPos = 0.0f;
		float yPad = 10.0f;
		float xPos = 95.0f;
		float xPos2 = 85.0f;
		
		// Seven statistic rows, each a value label with its caption texture, 50 units apart
		// starting at y 0. UpdateAchievements fills in the labels' text.
		GUIAchievements.LabelMultiplier = new GUILabelControl( "1x", new Rect( xPos, yPos, 200, 200 ), GUIAchievements.StyleAchievementStatText, AVScaleType.Height );
		GUIAchievements.LabelMultiplier.Anchor = new Vector2( 0.5f, 0.0f );
		GUIAchievements.RectAchievements.Children.Add( GUIAchievements.LabelMultiplier );
		GUIAchievements.RectAchievements.Children.Add( new GUITextureControl( GUIAchievements.TextureMultiplier, new Rect( xPos2, yPos + yPad, 160, 48 ), AVScaleType.Height ) );
		
		GUIAchievements.LabelCoins = new GUILabelControl( "15856", new Rect( xPos, yPos + 50, 200, 200 ), GUIAchievements.StyleAchievementStatText, AVScaleType.Height );
		GUIAchievements.LabelCoins.Anchor = new Vector2( 0.5f, 0.0f );
		GUIAchievements.RectAchievements.Children.Add( GUIAchievements.LabelCoins );
		GUIAchievements.RectAchievements.Children.Add( new GUITextureControl( GUIAchievements.TextureCoins, new Rect( xPos2, yPos + 50 + yPad, 92, 38 ), AVScaleType.Height ) );
		
		GUIAchievements.LabelBestScore = new GUILabelControl( "15856", new Rect( xPos, yPos + 100, 200, 200 ), GUIAchievements.StyleAchievementStatText, AVScaleType.Height );
		GUIAchievements.LabelBestScore.Anchor = new Vector2( 0.5f, 0.0f );
		GUIAchievements.RectAchievements.Children.Add( GUIAchievements.LabelBestScore );
		GUIAchievements.RectAchievements.Children.Add( new GUITextureControl( GUIAchievements.TextureBestScore, new Rect( xPos2, yPos + 100 + yPad, 182, 40 ), AVScaleType.Height ) );
		
		GUIAchievements.LabelMostCoins = new GUILabelControl( "15856", new Rect( xPos, yPos + 150, 200, 200 ), GUIAchievements.StyleAchievementStatText, AVScaleType.Height );
		GUIAchievements.LabelMostCoins.Anchor = new Vector2( 0.5f, 0.0f );
		GUIAchievements.RectAchievements.Children.Add( GUIAchievements.LabelMostCoins );
		GUIAchievements.RectAchievements.Children.Add( new GUITextureControl( GUIAchievements.TextureMostCoins, new Rect( xPos2, yPos + 150 + yPad, 181, 39 ), AVScaleType.Height ) );
		
		GUIAchievements.LabelFarthestDistance = new GUILabelControl( "9999m", new Rect( xPos, yPos + 200, 200, 200 ), GUIAchievements.StyleAchievementStatText, AVScaleType.Height );
		GUIAchievements.LabelFarthestDistance.Anchor = new Vector2( 0.5f, 0.0f );
		GUIAchievements.RectAchievements.Children.Add( GUIAchievements.LabelFarthestDistance );
		GUIAchievements.RectAchievements.Children.Add( new GUITextureControl( GUIAchievements.TextureFarthestDistance, new Rect( xPos2, yPos + 200 + yPad, 290, 39 ), AVScaleType.Height ) );
		
		GUIAchievements.LabelTotalCoins = new GUILabelControl( "489464", new Rect( xPos, yPos + 250, 200, 200 ), GUIAchievements.StyleAchievementStatText, AVScaleType.Height );
		GUIAchievements.LabelTotalCoins.Anchor = new Vector2( 0.5f, 0.0f );
		GUIAchievements.RectAchievements.Children.Add( GUIAchievements.LabelTotalCoins );
		GUIAchievements.RectAchievements.Children.Add( new GUITextureControl( GUIAchievements.TextureTotalCoins, new Rect( xPos2, yPos + 250 + yPad, 180, 38 ), AVScaleType.Height ) );
		
		GUIAchievements.LabelTotalDistance = new GUILabelControl( "15856m", new Rect( xPos, yPos + 300, 200, 200 ), GUIAchievements.StyleAchievementStatText, AVScaleType.Height );
		GUIAchievements.LabelTotalDistance.Anchor = new Vector2( 0.5f, 0.0f );
		GUIAchievements.RectAchievements.Children.Add( GUIAchievements.LabelTotalDistance );
		GUIAchievements.RectAchievements.Children.Add( new GUITextureControl( GUIAchievements.TextureTotalDistance, new Rect( xPos2, yPos + 300 + yPad, 232, 38 ), AVScaleType.Height ) );
		
		// The divider sits just under the last statistic row, at 300 + 10 + 65 = 375.
		GUIAchievements.RectAchievements.Children.Add( new GUITextureControl( GUIAchievements.TextureDivider, new Rect( 0, yPos + 300 + yPad + 65, 592, 9 ), AVScaleType.Height, new Vector2( 0.5f, 0 ) ) );
		
		// The icon array runs parallel to AchievementData.Achievements, so index i in
		// UpdateAchievements switches the icon for achievement i.
		GUIAchievements.AchievementIcons = new GUITextureControl[numAchievements];
		
		// Each achievement row starts at 390 + i × 100. The icon and description are children of
		// the title, so they are placed relative to it.
		for( int i = 0; i < numAchievements; i++)
		{
			GUILabelControl achievementTitle = new GUILabelControl( AchievementData.Achievements[i].Title, new Rect( 0, 390 + i * 100, 240, 200 ), GUIAchievements.StyleAchievementTitleText, AVScaleType.Height );
			achievementTitle.Anchor = new Vector2( 0.5f, 0.0f );
			GUIAchievements.RectAchievements.Children.Add( achievementTitle );
			
			GUIAchievements.AchievementIcons[i] = new GUITextureControl( GUIAchievements.TextureAchievementOff, new Rect( -90, 15, 78, 75 ), AVScaleType.Height );
			achievementTitle.Children.Add( GUIAchievements.AchievementIcons[i] );
			achievementTitle.Children.Add( new GUILabelControl( AchievementData.Achievements[i].Description, new Rect( 0, 52, 240, 200 ), GUIAchievements.StyleAchievementDescriptionText, AVScaleType.Height ) );
		}
	}
	
	/// <summary>
	/// Builds rects for option captions whose textures are assigned, then builds the minus and plus
	/// markers at ±250 from centre, level with each slider row (300, 500 and 700).
	/// </summary>
	void ConstructOptionsTextures()
	{
		
		if( OptionsHeaderTexture != null )
		{
			float titleWidth = 258.0f * DrawingSettings.HeightMultiplier;
			float titleHeight = 72.0f * DrawingSettings.HeightMultiplier;

			OptionsTitleRect = new Rect( Screen.width / 2 - titleWidth / 2, 30 * DrawingSettings.HeightMultiplier, titleWidth, titleHeight );
		}
		
		if( OptionsSensitivityTexture != null )
		{
			float sliderWidth = 248.0f * DrawingSettings.HeightMultiplier;
			float sliderHeight = 72.0f * DrawingSettings.HeightMultiplier;

			OptionsSensitivityRect = new Rect( Screen.width / 2 - sliderWidth / 2, 230 * DrawingSettings.HeightMultiplier, sliderWidth, sliderHeight );
		}
		
		if( OptionsSoundTexture != null )
		{
			float soundWidth = 144.0f * DrawingSettings.HeightMultiplier;
			float soundHeight = 58.0f * DrawingSettings.HeightMultiplier;

			OptionsSoundRect = new Rect( Screen.width / 2 - soundWidth / 2, 430 * DrawingSettings.HeightMultiplier, soundWidth, soundHeight );
		}
		
		if( OptionsMusicTexture != null )
		{
			float musicWidth = 137.0f * DrawingSettings.HeightMultiplier;
			float musicHeight = 56.0f * DrawingSettings.HeightMultiplier;

			OptionsMusicRect = new Rect( Screen.width / 2 - musicWidth / 2, 630 * DrawingSettings.HeightMultiplier, musicWidth, musicHeight );
		}
		
		MinusA = new GUITextureControl( OptionsMinus.Texture, new Rect( -250, 315, 26, 15 ), AVScaleType.Height, new Vector2( 0.5f, 0.0f ) );
		MinusB = new GUITextureControl( OptionsMinus.Texture, new Rect( -250, 515, 26, 15 ), AVScaleType.Height, new Vector2( 0.5f, 0.0f ) );
		MinusC = new GUITextureControl( OptionsMinus.Texture, new Rect( -250, 715, 26, 15 ), AVScaleType.Height, new Vector2( 0.5f, 0.0f ) );
		
		PlusA = new GUITextureControl( OptionsPlus.Texture, new Rect( 250, 300, 40, 41 ), AVScaleType.Height, new Vector2( 0.5f, 0.0f ) );
		PlusB = new GUITextureControl( OptionsPlus.Texture, new Rect( 250, 500, 40, 41 ), AVScaleType.Height, new Vector2( 0.5f, 0.0f ) );
		PlusC = new GUITextureControl( OptionsPlus.Texture, new Rect( 250, 700, 40, 41 ), AVScaleType.Height, new Vector2( 0.5f, 0.0f ) );
	}
	
	/// <summary>
	/// Builds the coin-pack screen and fonts. It is called on the first OpenMoreCoins, detected by
	/// ButtonCoinPurchaseA still being null.
	/// </summary>
	void ConstructMoreCoinsTextures()
	{
		GUIMoreCoins.StyleCoinAmountText.font = AVFontManager.Manager.GetFont( "", 60 );
		GUIMoreCoins.StyleCoinAmountShadowText.font = AVFontManager.Manager.GetFont( "", 60 );
		GUIMoreCoins.StyleCoinPriceText.font = AVFontManager.Manager.GetFont( "", 35 );
		
		if( MoreCoinsTitleTexture != null )
		{
			float titleWidth = 369.0f * DrawingSettings.HeightMultiplier;
			float titleHeight = 73.0f * DrawingSettings.HeightMultiplier;

			MoreCoinsTitleRect = new Rect( Screen.width / 2 - titleWidth / 2, 11 * DrawingSettings.HeightMultiplier, titleWidth, titleHeight );
		}
		
		float startPos = 105.0f;

		float xPosA = 150.0f;
		float xPosB = 150.0f;

		// The pack buttons form a chain: each one is a child of the one above, offset 105 below
		// it. This gives a fixed pitch from the first button at 150: 150, 255, 360, 465, 570.
		GUIMoreCoins.ButtonCoinPurchaseA = new GUIButtonControl( ButtonStyles.MoreCoinsBronze, "", new Rect( 0, xPosA, 338, 111 ), OnCoinAPurchasePressed, AVScaleType.Height, new Vector2( 0.5f, 0.0f ));
		GUIButtonControl buttonCoinB = new GUIButtonControl( ButtonStyles.MoreCoinsSilver, "", new Rect( 0, startPos, 390, 111 ), OnCoinBPurchasePressed, AVScaleType.Height, new Vector2( 0.5f, 0.0f ));
		GUIMoreCoins.ButtonCoinPurchaseA.Children.Add( buttonCoinB );
		GUIButtonControl buttonCoinC = new GUIButtonControl( ButtonStyles.MoreCoinsGold, "", new Rect( 0, startPos, 442, 111 ), OnCoinCPurchasePressed, AVScaleType.Height, new Vector2( 0.5f, 0.0f ));
		buttonCoinB.Children.Add( buttonCoinC );
		// The MoreCoinsGoldLarge row calls OnCoinEPurchasePressed and the MoreCoinsDiamond row
		// calls OnCoinDPurchasePressed.
		GUIButtonControl buttonCoinD = new GUIButtonControl( ButtonStyles.MoreCoinsGoldLarge, "", new Rect( 0, startPos, 493, 111 ), OnCoinEPurchasePressed, AVScaleType.Height, new Vector2( 0.5f, 0.0f ));
		buttonCoinC.Children.Add( buttonCoinD );
		GUIButtonControl buttonCoinE = new GUIButtonControl( ButtonStyles.MoreCoinsDiamond, "", new Rect( 0, startPos, 494, 240 ), OnCoinDPurchasePressed, AVScaleType.Height, new Vector2( 0.5f, 0.0f ));
		buttonCoinD.Children.Add( buttonCoinE );

		// The like, tweet and restore buttons are anchored bottom-right at x -10, -180 and -350,
		// so they run leftwards from the corner.
		GUIMoreCoins.ButtonFacebookLike = new GUIButtonControl( ButtonStyles.Facebook250Icon, "", new Rect( -10, -15, 170f, 122 ), OnFacebookLikePressed, AVScaleType.Width, new Vector2( 1, 1 ));
		GUIMoreCoins.ButtonTwitterLike = new GUIButtonControl( ButtonStyles.Twitter250Icon, "", new Rect( -180, -15, 170f, 122 ), OnTwitterLikePressed, AVScaleType.Width, new Vector2( 1, 1 ));
		GUIMoreCoins.ButtonRestore = new GUIButtonControl( ButtonStyles.Restore, "", new Rect( -350, -15, 140, 122 ), OnRestorePressed, AVScaleType.Width, new Vector2( 1, 1 ));
		
		// Purchase callbacks are registered when the screen is built, so a purchase that a later
		// CheckForCompletedPurchases call reports for one of these four packs already has a
		// handler. The press handlers assign the same callbacks again.
		AVInAppUnity.BronzePurchase.OnBought = OnCoinAPurchaseBought;
		AVInAppUnity.SilverPurchase.OnBought = OnCoinBPurchaseBought;
		AVInAppUnity.GoldPurchase.OnBought = OnCoinCPurchaseBought;
		AVInAppUnity.DiamondPurchase.OnBought = OnCoinDPurchaseBought;
	}
	
	/// <summary>
	/// Attaches a buy icon to a pack button, anchored at the button's right-centre and pulled 15
	/// units in from the edge.
	/// </summary>
	void AddBuyButtonToMoreCoinsButton( GUIControl button )
	{
		button.Children.Add( new GUITextureControl( GUIMoreCoins.TextureBuyIcon, new Rect( -15, 0, 149, 100 ), AVScaleType.Height, new Vector2( 1, 0.5f ) ) );
	}
	
	/// <summary>
	/// Centres the icon horizontally on x = 60 within the button; for example, an 80-pixel icon is
	/// placed at x 20.
	/// </summary>
	void AddIconToButton( GUIControl button, Texture2D icon )
	{
		button.Children.Add( new GUITextureControl( icon, new Rect( 60 - icon.width / 2, 0, icon.width, icon.height ), AVScaleType.Height, new Vector2( 0, 0.5f ) ) );
	}
	
	/// <summary>
	/// Uses the default text offset of 104 from the button's left edge.
	/// </summary>
	void AddAmountToMoreCoinsButton( GUIControl button, string text )
	{
		AddAmountToMoreCoinsButton( button, text, 104 );
	}
	
	/// <summary>
	/// Adds a shadow label and, as its child, the main label offset by (-2, -2), so the text is
	/// drawn slightly up and left of its shadow.
	/// </summary>
	void AddAmountToMoreCoinsButton( GUIControl button, string text, int distance )
	{
		GUILabelControl shadowLabelControl = new GUILabelControl( text, new Rect( distance, 32, 2000, 2000 ), GUIMoreCoins.StyleCoinAmountShadowText, AVScaleType.Height );
		shadowLabelControl.Children.Add( new GUILabelControl( text, new Rect( -2, -2, 2000, 2000 ), GUIMoreCoins.StyleCoinAmountText, AVScaleType.Height ) );
		button.Children.Add( shadowLabelControl );
	}
	
	void AddPriceToButton( GUIControl button, string text )
	{
		// Uses the default offset of 100.
		AddPriceToButton( button, text, 100 );
	}
	
	void AddPriceToButton( GUIControl button, string text, int distance ) {
	}
	
	/// <summary>
	/// Places the coin icon and the coin count as one centred group: the group's left edge is
	/// screen centre minus half the icon, minus the 10-unit gap, minus half the text width. For
	/// example, with multiplier 1, a 640-pixel-wide screen and text 100 wide: 320 − 141.5 − 10 − 50
	/// = 118.5, and the text starts at 118.5 + 283 + 10 = 411.5. It is rerun whenever the coin
	/// string changes, because the text width moves the group.
	/// </summary>
	void ConstructCoinCountTextures()
	{
		float coinWidth = 283.0f * DrawingSettings.HeightMultiplier;
		float coinHeight = 60.0f * DrawingSettings.HeightMultiplier;
		
		m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );

		float xPos = Screen.width / 2 - coinWidth / 2 - 10 * DrawingSettings.HeightMultiplier - StyleCoinsText.CalcSize( new GUIContent( m_CoinCountString ) ).x / 2;
		float yPos = 90 * DrawingSettings.HeightMultiplier;
		
		
		CoinCountImageRect = new Rect( xPos, yPos, coinWidth, coinHeight );
		CoinCountTextRect = new Rect( xPos + coinWidth + 10 * DrawingSettings.HeightMultiplier, yPos, coinWidth, coinHeight );
	}

	/// <summary>
	/// Builds the pause panel from the game-over textures: score in the panel's header, then
	/// distance, coins and multiplier rows. Values are right-anchored at -150 from the panel's
	/// right side, and Resume and Main Menu hang below the panel at 610 and 730.
	/// </summary>
	void ConstructPauseScreen()
	{
		GUIPause.ControlBackPanel = new GUITextureControl( GUIGameover.TexturePanel, new Rect( 0, 90, 596, 616 ), AVScaleType.Height );
		GUIPause.ControlBackPanel.Anchor = new Vector2( 0.5f, 0.0f );
		
		GUIPause.ControlScoreTitle = new GUITextureControl( GUIGameover.TextureScore, new Rect( 214, 65, 169, 71 ), AVScaleType.Height );
		GUIPause.ControlBackPanel.Children.Add( GUIPause.ControlScoreTitle );
		
		GUIGameover.StyleScoreText.font = AVFontManager.Manager.GetFont( "", 70 );
		
		GUIPause.LabelScoreText = new GUILabelControl( "0", new Rect( 0, 80, 300, 200 ), GUIGameover.StyleScoreText, AVScaleType.Height );
		GUIPause.LabelScoreText.Anchor = new Vector2( 0.5f, 0.0f );
		GUIPause.ControlScoreTitle.Children.Add( GUIPause.LabelScoreText );
		
		GUIPause.ControlBackPanel.Children.Add( new GUITextureControl( GUIGameover.TextureDistance, new Rect( 150, 10, 143, 38 ), AVScaleType.Height, new Vector2( 0, 0.5f ) ) );
		GUIPause.ControlBackPanel.Children.Add( new GUITextureControl( GUIGameover.TextureCoins, new Rect( 150, 63, 92, 38 ), AVScaleType.Height, new Vector2( 0, 0.5f ) ) );
		GUIPause.ControlBackPanel.Children.Add( new GUITextureControl( GUIGameover.TextureMultiplier, new Rect( 150, 120, 163, 48 ), AVScaleType.Height, new Vector2( 0, 0.5f ) ) );
		
		GUIGameover.StyleStatsText.font = AVFontManager.Manager.GetFont( "", 41 );
		GUIPause.LabelDistanceText = new GUILabelControl( "9,999m", new Rect( -150, 10, 200, 200 ), GUIGameover.StyleStatsText, AVScaleType.Height );
		GUIPause.LabelDistanceText.Anchor = new Vector2( 1, 0.5f );
		GUIPause.ControlBackPanel.Children.Add( GUIPause.LabelDistanceText );
		GUIPause.LabelCoinsText = new GUILabelControl( "5127", new Rect( -150, 65, 200, 200 ), GUIGameover.StyleStatsText, AVScaleType.Height );
		GUIPause.LabelCoinsText.Anchor = new Vector2( 1, 0.5f );
		GUIPause.ControlBackPanel.Children.Add( GUIPause.LabelCoinsText );
		GUIPause.LabelMultiplierText = new GUILabelControl( "11x", new Rect( -150, 120, 200, 200 ), GUIGameover.StyleStatsText, AVScaleType.Height );
		GUIPause.LabelMultiplierText.Anchor = new Vector2( 1, 0.5f );
		GUIPause.ControlBackPanel.Children.Add( GUIPause.LabelMultiplierText );

		GUIPause.ControlBackPanel.Children.Add( new GUIButtonControl( StylePauseResumeButton, "", new Rect( 0, 610f, 370, 122 ), OnResumePressed, AVScaleType.Height, new Vector2( 0.5f, 0.0f )));
		GUIPause.ControlBackPanel.Children.Add( new GUIButtonControl( StyleMainMenuButton, "", new Rect( 0, 730f, 370, 122 ), OnQuitToMenu, AVScaleType.Height, new Vector2( 0.5f, 0.0f )));
	}
	
	/// <summary>
	/// Builds the game-over panel, which starts inactive. It holds score and stat rows, paired
	/// social buttons, the store button with its upgrade badge, the carousel arrows, ten selection
	/// dots and the padlock.
	/// </summary>
	void ConstructGameOverScreen()
	{
		AVScaleType scaleType = AVScaleType.Height;
		GUIGameover.ControlBackPanel = new GUITextureControl( GUIGameover.TexturePanel, new Rect( 0, -20, 596, 700 ), scaleType );
		GUIGameover.ControlBackPanel.Active = false;
		
		GUIGameover.ControlScoreTitle = new GUITextureControl( GUIGameover.TextureScore, new Rect( 214, 60, 169, 71 ), scaleType );
		GUIGameover.ControlBackPanel.Children.Add( GUIGameover.ControlScoreTitle );
		
		GUIGameover.StyleScoreText.font = AVFontManager.Manager.GetFont( "", 70 );
		
		GUIGameover.LabelScoreText = new GUILabelControl( "99,999", new Rect( 0, 80, 300, 200 ), GUIGameover.StyleScoreText, scaleType );
		GUIGameover.LabelScoreText.Anchor = new Vector2( 0.5f, 0.0f );
		GUIGameover.ControlScoreTitle.Children.Add( GUIGameover.LabelScoreText );
		
		// Each social network gets a plain button and a coin-reward button at the same spot.
		// OpenDeathMenu shows exactly one of each pair, depending on whether the player has
		// already liked.
		GUIGameover.ControlFacebookNormal = (GUIButtonControl)GUIGameover.ControlBackPanel.AddChild( new GUIButtonControl( ButtonStyles.FacebookIcon, "", new Rect( 150, 40, 140, 122 ), OnFacebookPressed, scaleType, new Vector2( 0.5f, 1 ) ) );
		GUIGameover.ControlTwitterNormal = (GUIButtonControl)GUIGameover.ControlBackPanel.AddChild( new GUIButtonControl( ButtonStyles.TwitterIcon, "", new Rect( -150, 40, 140, 122 ), OnTwitterPressed, scaleType, new Vector2( 0.5f, 1 ) ) );
		
		GUIGameover.ControlFacebookCoins = (GUIButtonControl)GUIGameover.ControlBackPanel.AddChild( new GUIButtonControl( ButtonStyles.Facebook250Icon, "", new Rect( 190, 40, 170, 122 ), OnFacebookPressed, scaleType, new Vector2( 0.5f, 1 ) ) );
		GUIGameover.ControlTwitterCoins = (GUIButtonControl)GUIGameover.ControlBackPanel.AddChild( new GUIButtonControl( ButtonStyles.Twitter250Icon, "", new Rect( -190, 40, 170, 122 ), OnTwitterPressed, scaleType, new Vector2( 0.5f, 1 ) ) );
		
		GUIGameover.ControlBackPanel.Children.Add( new GUITextureControl( GUIGameover.TextureDistance, new Rect( 150, 220, 143, 38 ), scaleType, new Vector2( 0, 0.0f ) ) );
		GUIGameover.ControlBackPanel.Children.Add( new GUITextureControl( GUIGameover.TextureCoins, new Rect( 150, 270, 92, 38 ), scaleType, new Vector2( 0, 0.0f ) ) );
		GUIGameover.ControlBackPanel.Children.Add( new GUITextureControl( GUIGameover.TextureMultiplier, new Rect( 150, 320, 163, 48 ), scaleType, new Vector2( 0, 0.0f ) ) );
		
		GUIGameover.StyleStatsText.font = AVFontManager.Manager.GetFont( "", 41 );
		// Label heights come from CalcHeight on the same sample text, so all three stat rows share
		// one height.
		GUIGameover.LabelDistanceText = new GUILabelControl( "9,999m", new Rect( -150, 220, 200, GUIGameover.StyleStatsText.CalcHeight( new GUIContent("9,999m"), 200 )), GUIGameover.StyleStatsText, scaleType );
		GUIGameover.LabelDistanceText.Anchor = new Vector2( 1, 0.0f );
		GUIGameover.ControlBackPanel.Children.Add( GUIGameover.LabelDistanceText );
		GUIGameover.LabelCoinsText = new GUILabelControl( "5127", new Rect( -150, 270, 200, GUIGameover.StyleStatsText.CalcHeight( new GUIContent("9,999m"), 200 )), GUIGameover.StyleStatsText, scaleType );
		GUIGameover.LabelCoinsText.Anchor = new Vector2( 1, 0.0f );
		GUIGameover.ControlBackPanel.Children.Add( GUIGameover.LabelCoinsText );
		GUIGameover.LabelMultiplierText = new GUILabelControl( "11x", new Rect( -150, 320, 200, GUIGameover.StyleStatsText.CalcHeight( new GUIContent("9,999m"), 200 )), GUIGameover.StyleStatsText, scaleType );
		GUIGameover.LabelMultiplierText.Anchor = new Vector2( 1, 0.0f );
		GUIGameover.ControlBackPanel.Children.Add( GUIGameover.LabelMultiplierText );
		
		// The store button sits bottom-centre. Run Again and Unlock Costume are its children at
		// the same offset and overlap; DecideUnlockCostumeButton keeps only one of them active.
		GUIGameover.ButtonStore = new GUIButtonControl( ButtonStyles.StyleStoreAndroid, "", new Rect( -190, -94, 230, 122 ), OnStorePressed, AVScaleType.Width);
		GUIGameover.ButtonStore.Anchor = new Vector2( 0.5f, 1.0f );
		GUIGameover.ControlRunAgainButton = (GUIButtonControl)GUIGameover.ButtonStore.AddChild(new GUIButtonControl( ButtonStyles.StylePlayAgainAndroid, "", new Rect( 240, 0, 370, 122 ), OnRunAgainPressed, AVScaleType.Width, new Vector2(0,0)));
		GUIGameover.ControlUnlockCostumeButton = (GUIButtonControl)GUIGameover.ButtonStore.AddChild(new GUIButtonControl( ButtonStyles.StyleUnlockCostumeAndroid, "", new Rect( 240, 0, 370, 122 ), OnUnlockCostumePressed, AVScaleType.Width, new Vector2(0,0)));
		
		// The badge sits on the store button's top-right corner; UpdateDeathMenu shows it with the
		// number of affordable upgrades.
		GUIGameover.ControlStoreCount = new GUITextureControl( GUIGameover.TextureStoreCount, new Rect( 10, -10, 68, 68 ), scaleType, new Vector2( 1, 0.0f ) );
		GUIGameover.ButtonStore.Children.Add( GUIGameover.ControlStoreCount );
		
		GUIGameover.StyleStoreCounterText.font = AVFontManager.Manager.GetFont( "", 48 );
		GUIGameover.LabelStoreCount = new GUILabelControl( "0", new Rect( 0, 0, 68, 68 ), GUIGameover.StyleStoreCounterText, scaleType );
		GUIGameover.ControlStoreCount.Children.Add( GUIGameover.LabelStoreCount );
		
		GUIGameover.ControlTexLeft = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild(new GUITextureControl( GUIGameover.TextureLeftArrow, new Rect(50, 0, 30, 46), scaleType, new Vector2( 0, 0.75f ) ) );
		if (PlayerData.SkinSelected == 0) { GUIGameover.ControlTexLeft.Active = false; }
		GUIGameover.ControlTexRight = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild(new GUITextureControl( GUIGameover.TextureRightArrow, new Rect(-50, 0, 30, 46), scaleType, new Vector2( 1, 0.75f ) ) );
		if (PlayerData.SkinSelected == 6) { GUIGameover.ControlTexLeft.Active = false; }
		
		int gap = 20;
		// The ten dots are 20 units apart, from x -80 to +100; dot i stands for carousel index i.
		GUIGameover.SelectionDots = new GUITextureControl[10];
		GUIGameover.SelectionDots[0] = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild( new GUITextureControl( GUIGameover.TextureCharacterDot, new Rect( -gap*4,-90,12,10),scaleType, new Vector2( 0.5f, 1 ) ) );
		GUIGameover.SelectionDots[1] = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild( new GUITextureControl( GUIGameover.TextureCharacterDot, new Rect( -gap*3,-90,12,10),scaleType, new Vector2( 0.5f, 1 ) ) );
		GUIGameover.SelectionDots[2] = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild( new GUITextureControl( GUIGameover.TextureCharacterDot, new Rect( -gap*2,-90,12,10),scaleType, new Vector2( 0.5f, 1 ) ) );
		GUIGameover.SelectionDots[3] = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild( new GUITextureControl( GUIGameover.TextureCharacterDot, new Rect( -gap*1,-90,12,10),scaleType, new Vector2( 0.5f, 1 ) ) );
		GUIGameover.SelectionDots[4] = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild( new GUITextureControl( GUIGameover.TextureCharacterDot, new Rect(   gap*0,-90,12,10),scaleType, new Vector2( 0.5f, 1 ) ) );
		GUIGameover.SelectionDots[5] = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild( new GUITextureControl( GUIGameover.TextureCharacterDot, new Rect(   gap*1,-90,12,10),scaleType, new Vector2( 0.5f, 1 ) ) );
		GUIGameover.SelectionDots[6] = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild( new GUITextureControl( GUIGameover.TextureCharacterDot, new Rect(   gap*2,-90,12,10),scaleType, new Vector2( 0.5f, 1 ) ) );
		GUIGameover.SelectionDots[7] = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild( new GUITextureControl( GUIGameover.TextureCharacterDot, new Rect(   gap*3,-90,12,10),scaleType, new Vector2( 0.5f, 1 ) ) );
		GUIGameover.SelectionDots[8] = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild( new GUITextureControl( GUIGameover.TextureCharacterDot, new Rect(   gap*4,-90,12,10),scaleType, new Vector2( 0.5f, 1 ) ) );
		GUIGameover.SelectionDots[9] = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild( new GUITextureControl( GUIGameover.TextureCharacterDot, new Rect(   gap*5,-90,12,10),scaleType, new Vector2( 0.5f, 1 ) ) );
		GUIGameover.SelectionDots[PlayerData.SkinSelected].DrawTexture = GUIGameover.TextureCharacterDotSelect;
		// The padlock is centred over the carousel's middle character; MoveCurrentSkinSelection
		// shows it when the skin being moved to is locked.
		GUIGameover.ControlPadlock = (GUITextureControl)GUIGameover.ControlBackPanel.AddChild(new GUITextureControl( GUIGameover.TexturePadlock, new Rect(0, 0, 53, 77), scaleType ,new Vector2(0.5f,0.75f) ) );
	}
	
	/// <summary>
	/// Builds the store's scrolling list. The order of the m_Buttons.Add calls is the on-screen row
	/// order: six levelled upgrades, five consumables, three permanent abilities, then skins A, B,
	/// C, D, E, H, I, J, F, G. OnUnlockCostumePressed relies on this order for its scroll offsets.
	/// </summary>
	void ConstructStore()
	{
		// The row is 572 scaled units wide, capped at the screen width minus 20 so rows fit on
		// narrow screens.
		m_TouchScroll.rowSize = new Vector2( 572.0f * DrawingSettings.HeightMultiplier, 142.0f * DrawingSettings.HeightMultiplier );
		if( m_TouchScroll.rowSize.x > Screen.width - 20)
		{
			m_TouchScroll.rowSize = new Vector2( Screen.width - 20f, 142.0f * DrawingSettings.HeightMultiplier );
		}
		m_TouchScroll.windowMargin = new Vector2( 0, 165.0f * DrawingSettings.HeightMultiplier );
		// A negative spacing overlaps neighbouring rows by 5 scaled units.
		m_TouchScroll.rowSpacing = -5.0f * DrawingSettings.HeightMultiplier;
		
		// The scroll arrows sit on the right edge, 80 scaled units above and below the screen
		// centre.
		m_ArrowWidth = (float)UpArrow.width * DrawingSettings.HeightMultiplier;
		m_ArrowHeight = (float)UpArrow.height * DrawingSettings.HeightMultiplier;
		m_ArrowXPos = Screen.width - m_ArrowWidth;
		m_UpArrowYPos = Screen.height / 2 - 80.0f * DrawingSettings.HeightMultiplier;
		m_DownArrowYPos = Screen.height / 2 + 80.0f * DrawingSettings.HeightMultiplier;
		
		// These textures are static on the button class, so every store row shares them.
		GUITouchScrollButton.LevelBars = StoreTextures.UpgradeLevelTextures;
		GUITouchScrollButton.UpgradeTextButton = StoreTextures.UpgradeTextButtonTexture;
		GUITouchScrollButton.UpgradeMoneyIcon = StoreTextures.UpgradeMoneyIconTexture;
		GUITouchScrollButton.FullyUpgradedTexture = StoreTextures.FullyUpgradedTexture;
		GUITouchScrollButton.BuyTextButton = StoreTextures.BuyTextButtonTexture;
		GUITouchScrollButton.QuantityTexture = StoreTextures.QuantityTexture;
		GUITouchScrollButton.StoreEquipTexture = StoreTextures.StoreEquipTexture;
		GUITouchScrollButton.StoreEquippedTexture = StoreTextures.StoreEquippedTexture;
		GUITouchScrollButton.StoreGoToPack = StoreTextures.StoreGoToPackTexture;
		
		StoreButtonTimeSlow = new GUITouchScrollButton( OnBuyTimeSlow, "Unlock the Time Slow powerup.\nSlows time when picked up.");
		// LevelDescriptions is indexed by the button's level, 0–5; index 0 offers the unlock. The
		// matching price array is also read at the current level, including level 5 once it is
		// reached.
		StoreButtonTimeSlow.LevelDescriptions = new string[6] { "Unlock the Time Slow powerup.\nSlows time when picked up.", "Slows time when picked up.\nSlows time for " + ( (int) PlayerData.TimeSlowLengths[1] ).ToString() + " seconds." , "Slows time when picked up.\nSlows time for " + ( (int) PlayerData.TimeSlowLengths[2] ).ToString() + " seconds." , "Slows time when picked up.\nSlows time for " + ( (int) PlayerData.TimeSlowLengths[3] ).ToString() + " seconds." , "Slows time when picked up.\nSlows time for " + ( (int) PlayerData.TimeSlowLengths[4] ).ToString() + " seconds." , "Slows time when picked up.\nSlows time for " + ( (int) PlayerData.TimeSlowLengths[5] ).ToString() + " seconds." };
		StoreButtonTimeSlow.SetIcon( StoreIconTextures.SlowTimeIcon );
		StoreButtonTimeSlow.Level = PlayerData.TimeSlow;
		StoreButtonTimeSlow.MonetaryAmount = PlayerData.TimeSlowPrices[StoreButtonTimeSlow.Level];
		m_TouchScroll.m_Buttons.Add( StoreButtonTimeSlow );
		
		StoreButtonSprint = new GUITouchScrollButton( OnBuySprint, "Unlock the Sprint pickup.\nBe invincible and move quickly.");
		StoreButtonSprint.LevelDescriptions = new string[6] { "Unlock the Sprint pickup.\nBe invincible and move quickly.", "Sprint on pickup.\nLasts for " + AVUtility.NumberWithCommas(PlayerData.SprintDistances[1]) + " meters.", "Sprint on pickup.\nLasts for " + AVUtility.NumberWithCommas(PlayerData.SprintDistances[2]) + " meters.", "Sprint on pickup.\nLasts for " + AVUtility.NumberWithCommas(PlayerData.SprintDistances[3]) + " meters.", "Sprint on pickup.\nLasts for " + AVUtility.NumberWithCommas(PlayerData.SprintDistances[4]) + " meters.", "Sprint on pickup.\nLasts for " + AVUtility.NumberWithCommas(PlayerData.SprintDistances[5]) + " meters." };
		StoreButtonSprint.SetIcon( StoreIconTextures.SprintIcon );
		StoreButtonSprint.Level = PlayerData.Sprint;
		StoreButtonSprint.MonetaryAmount = PlayerData.SprintPrices[StoreButtonSprint.Level];
		StoreButtonSprint.IconOffset = new Vector2(-15,0);
		m_TouchScroll.m_Buttons.Add( StoreButtonSprint );

		StoreButtonInvincibility = new GUITouchScrollButton( OnBuyInvincibility, "Invincibility");
		StoreButtonInvincibility.LevelDescriptions = new string[6] { "Unlock the Invincibility pickup.\nBypass any obstacle while in use.", "Become invincible on pickup.\nLasts for " + AVUtility.NumberWithCommas(PlayerData.InvincibilityDistances[1]) + " meters.", "Become invincible on pickup.\nLasts for " + AVUtility.NumberWithCommas(PlayerData.InvincibilityDistances[2]) + " meters.", "Become invincible on pickup.\nLasts for " + AVUtility.NumberWithCommas(PlayerData.InvincibilityDistances[3]) + " meters.", "Become invincible on pickup.\nLasts for " + AVUtility.NumberWithCommas(PlayerData.InvincibilityDistances[4]) + " meters.", "Become invincible on pickup.\nLasts for " + AVUtility.NumberWithCommas(PlayerData.InvincibilityDistances[5]) + " meters." };
		StoreButtonInvincibility.SetIcon( StoreIconTextures.InvincibleIcon );
		StoreButtonInvincibility.Level = PlayerData.Invincibility;
		StoreButtonInvincibility.MonetaryAmount = PlayerData.InvincibilityPrices[StoreButtonInvincibility.Level];
		StoreButtonInvincibility.IconOffset = new Vector2(0,7);
		m_TouchScroll.m_Buttons.Add( StoreButtonInvincibility );

		StoreButtonCoinMultiplier = new GUITouchScrollButton( OnBuyCoinMultiplier, "Coin Multiplier");
		StoreButtonCoinMultiplier.LevelDescriptions = new string[6] { "Unlock the Coin Multiplier pickup.\nMultiplies current coins when used.", "Multiply coins on pickup.\nMultiplies by " + Mathf.RoundToInt( PlayerData.CoinMultiplierAmounts[1] * 100 ) + "%.", "Multiply coins on pickup.\nMultiplies by " + Mathf.RoundToInt( PlayerData.CoinMultiplierAmounts[2] * 100 ) + "%.", "Multiply coins on pickup.\nMultiplies by " + Mathf.RoundToInt( PlayerData.CoinMultiplierAmounts[3] * 100 ) + "%.", "Multiply coins on pickup.\nMultiplies by " + Mathf.RoundToInt( PlayerData.CoinMultiplierAmounts[4] * 100 ) + "%.", "Multiply coins on pickup.\nMultiplies by " + Mathf.RoundToInt( PlayerData.CoinMultiplierAmounts[5] * 100 ) + "%." };
		StoreButtonCoinMultiplier.SetIcon( StoreIconTextures.CoinMultiplierIcon );
		StoreButtonCoinMultiplier.Level = PlayerData.CoinMultiplier;
		StoreButtonCoinMultiplier.MonetaryAmount = PlayerData.CoinMultiplierPrices[StoreButtonCoinMultiplier.Level];
		StoreButtonCoinMultiplier.IconOffset = new Vector2(-5,7);
		m_TouchScroll.m_Buttons.Add( StoreButtonCoinMultiplier );

		StoreButtonMagnet = new GUITouchScrollButton( OnBuyMagnet, "Magnet");
		StoreButtonMagnet.LevelDescriptions = new string[6] { "Unlock the Magnet powerup.\nDraws coins towards you.", "Draws coins to you when picked up.\nActive for " + ( (int) PlayerData.MagnetLengths[1] ).ToString() + " seconds.", "Draws coins to you when picked up.\nActive for " + ( (int) PlayerData.MagnetLengths[2] ).ToString() + " seconds.", "Draws coins to you when picked up.\nActive for " + ( (int) PlayerData.MagnetLengths[3] ).ToString() + " seconds.", "Draws coins to you when picked up.\nActive for " + ( (int) PlayerData.MagnetLengths[4] ).ToString() + " seconds.", "Draws coins to you when picked up.\nActive for " + ( (int) PlayerData.MagnetLengths[5] ).ToString() + " seconds." };
		StoreButtonMagnet.SetIcon( StoreIconTextures.MagnetIcon );
		StoreButtonMagnet.Level = PlayerData.Magnet;
		StoreButtonMagnet.MonetaryAmount = PlayerData.MagnetPrices[StoreButtonMagnet.Level];
		StoreButtonMagnet.IconOffset = new Vector2(0,7);
		m_TouchScroll.m_Buttons.Add( StoreButtonMagnet );

		StoreButtonTripleValue = new GUITouchScrollButton( OnBuyTripleValue, "Triple Value");
		StoreButtonTripleValue.LevelDescriptions = new string[6] { "Adds double value coins\nafter 2,000m.", "Adds double value coins\nafter 1,500m", "Adds triple value coins\nafter 2,000m", "Adds triple value coins\nafter 1,500m", "Adds triple value coins\nafter 1,000m", "Adds triple value coins\nafter 1,000m" };
		StoreButtonTripleValue.SetIcon( StoreIconTextures.TripleValueIcon );
		StoreButtonTripleValue.Level = PlayerData.TripleValue;
		StoreButtonTripleValue.MonetaryAmount = PlayerData.TripleValuePrices[StoreButtonTripleValue.Level];
		m_TouchScroll.m_Buttons.Add( StoreButtonTripleValue );
		
		StoreButtonDoubleJump = new GUITouchScrollButton( OnBuyDoubleJump, "Double Jump - Swipe up in\nmidair for an extra boost.");
		StoreButtonDoubleJump.SetIcon( StoreIconTextures.DoubleJumpIcon );
		StoreButtonDoubleJump.Level = PlayerData.DoubleJump;
		StoreButtonDoubleJump.MonetaryAmount = PlayerData.DoubleJumpPrice;
		// For Quantity rows, Level holds the number owned, not an upgrade tier; OpenStore
		// refreshes it because the count changes during runs.
		StoreButtonDoubleJump.type = GUITouchScrollButton.TouchScrollButtonType.Quantity;
		m_TouchScroll.m_Buttons.Add( StoreButtonDoubleJump );

		StoreButtonResurrection = new GUITouchScrollButton( OnBuyResurrection, "Resurrection - Lasts for 30 seconds.\nDouble tap or tap icon to activate.");
		StoreButtonResurrection.SetIcon( StoreIconTextures.ResurrectionIcon );
		StoreButtonResurrection.Level = PlayerData.Resurrection;
		StoreButtonResurrection.MonetaryAmount = PlayerData.ResurrectionPrice;
		StoreButtonResurrection.type = GUITouchScrollButton.TouchScrollButtonType.Quantity;
		m_TouchScroll.m_Buttons.Add( StoreButtonResurrection );
		
		StoreButtonSuperResurrection = new GUITouchScrollButton( OnBuySuperResurrection, "Super Resurrection - Lasts until\nyou die. Activate at the start.");
		StoreButtonSuperResurrection.SetIcon( StoreIconTextures.OrangeResurrectionIcon );
		StoreButtonSuperResurrection.Level = PlayerData.SuperResurrection;
		StoreButtonSuperResurrection.MonetaryAmount = PlayerData.SuperResurrectionPrice;
		StoreButtonSuperResurrection.type = GUITouchScrollButton.TouchScrollButtonType.Quantity;
		m_TouchScroll.m_Buttons.Add( StoreButtonSuperResurrection );

		StoreButtonBoost = new GUITouchScrollButton( OnBuyBoost, "Boost ahead 1,000m.\nActivate at the start.");
		StoreButtonBoost.SetIcon( StoreIconTextures.BoostIcon );
		StoreButtonBoost.Level = PlayerData.Boost;
		StoreButtonBoost.MonetaryAmount = PlayerData.BoostPrice;
		StoreButtonBoost.type = GUITouchScrollButton.TouchScrollButtonType.Quantity;
		m_TouchScroll.m_Buttons.Add( StoreButtonBoost );

		StoreButtonSuperBoost = new GUITouchScrollButton( OnBuySuperBoost, "Super Boost ahead 2,500m.\nActivate at the start.");
		StoreButtonSuperBoost.SetIcon( StoreIconTextures.DoubleBoostIcon );
		StoreButtonSuperBoost.Level = PlayerData.SuperBoost;
		StoreButtonSuperBoost.MonetaryAmount = PlayerData.SuperBoostPrice;
		StoreButtonSuperBoost.type = GUITouchScrollButton.TouchScrollButtonType.Quantity;
		m_TouchScroll.m_Buttons.Add( StoreButtonSuperBoost );
		
		StoreButtonPermaDoubleJump = new GUITouchScrollButton( OnBuyPermaDoubleJump, "Permanent Double Jump.\nGives you infinite\nDouble Jumps!");
		StoreButtonPermaDoubleJump.SetIcon( StoreIconTextures.PermaDoubleJump );
		StoreButtonPermaDoubleJump.Level = PlayerData.PermaDoubleJump;
		StoreButtonPermaDoubleJump.MonetaryAmount = PlayerData.PermaDoubleJumpPrice;
		// For PermanentAbility rows, Level is 0 until bought and 1 after; the perma buy handlers
		// only act on 0.
		StoreButtonPermaDoubleJump.type = GUITouchScrollButton.TouchScrollButtonType.PermanentAbility;
		m_TouchScroll.m_Buttons.Add( StoreButtonPermaDoubleJump );

		StoreButtonPermaBoost = new GUITouchScrollButton( OnBuyPermaBoost, "Permanent Boost.\nGives you infinite Boosts!");
		StoreButtonPermaBoost.SetIcon( StoreIconTextures.PermaBoost );
		StoreButtonPermaBoost.Level = PlayerData.PermaBoost;
		StoreButtonPermaBoost.MonetaryAmount = PlayerData.PermaBoostPrice;
		StoreButtonPermaBoost.type = GUITouchScrollButton.TouchScrollButtonType.PermanentAbility;
		m_TouchScroll.m_Buttons.Add( StoreButtonPermaBoost );

		StoreButtonPermaSuperBoost = new GUITouchScrollButton( OnBuyPermaSuperBoost, "Permanent Super Boost.\nGives you infinite\nSuper Boosts!");
		StoreButtonPermaSuperBoost.SetIcon( StoreIconTextures.PermaSuperBoost );
		StoreButtonPermaSuperBoost.Level = PlayerData.PermaSuperBoost;
		StoreButtonPermaSuperBoost.MonetaryAmount = PlayerData.PermaSuperBoostPrice;
		StoreButtonPermaSuperBoost.type = GUITouchScrollButton.TouchScrollButtonType.PermanentAbility;
		m_TouchScroll.m_Buttons.Add( StoreButtonPermaSuperBoost );

		// The default skin is free and always unlocked, so it starts at level 1 with no price.
		StoreButtonSkinA = new GUITouchScrollButton( OnBuySkinA, "Angry Gran\nThe classic chav buster is back\nin action!");
		StoreButtonSkinA.SetIcon( StoreIconTextures.GranSkinNormal );
		StoreButtonSkinA.Level = 1;
		StoreButtonSkinA.MonetaryAmount = 0;
		StoreButtonSkinA.type = GUITouchScrollButton.TouchScrollButtonType.OneOff;
		m_TouchScroll.m_Buttons.Add( StoreButtonSkinA );
		
		StoreButtonSkinB = new GUITouchScrollButton( OnBuySkinB, "Wonder Gran\nInvisible plane not included." );
		StoreButtonSkinB.SetIcon( StoreIconTextures.GranSkinWonder );
		StoreButtonSkinB.Level = 0;
		StoreButtonSkinB.MonetaryAmount = 15000;
		StoreButtonSkinB.type = GUITouchScrollButton.TouchScrollButtonType.OneOff;
		m_TouchScroll.m_Buttons.Add( StoreButtonSkinB );

		StoreButtonSkinC = new GUITouchScrollButton( OnBuySkinC, "Thriller Gran\nTurn Angry Gran into the\nzombie queen of pop!" );
		StoreButtonSkinC.SetIcon( StoreIconTextures.GranSkinZombie );
		StoreButtonSkinC.Level = 0;
		StoreButtonSkinC.MonetaryAmount = 20000;
		StoreButtonSkinC.type = GUITouchScrollButton.TouchScrollButtonType.OneOff;
		m_TouchScroll.m_Buttons.Add( StoreButtonSkinC );

		StoreButtonSkinD = new GUITouchScrollButton( OnBuySkinD, "Hippy Gran\nDisco diva wears this\ncostume with flair!" );
		StoreButtonSkinD.SetIcon( StoreIconTextures.GranSkinHippy );
		StoreButtonSkinD.Level = 0;
		StoreButtonSkinD.MonetaryAmount = 25000;
		StoreButtonSkinD.type = GUITouchScrollButton.TouchScrollButtonType.OneOff;
		m_TouchScroll.m_Buttons.Add( StoreButtonSkinD );

		StoreButtonSkinE = new GUITouchScrollButton( OnBuySkinE, "Banana Gran\nIt's peanut butter jelly time!" );
		StoreButtonSkinE.SetIcon( StoreIconTextures.GranSkinBanana );
		StoreButtonSkinE.Level = 0;
		StoreButtonSkinE.MonetaryAmount = 30000;
		StoreButtonSkinE.type = GUITouchScrollButton.TouchScrollButtonType.OneOff;
		m_TouchScroll.m_Buttons.Add( StoreButtonSkinE );

		StoreButtonSkinH = new GUITouchScrollButton( OnBuySkinH, "Panda\nAwwww look at the cute\nlittle panda!" );
		StoreButtonSkinH.SetIcon( StoreIconTextures.GranSkinPanda );
		StoreButtonSkinH.Level = 0;
		StoreButtonSkinH.MonetaryAmount = 50000;
		StoreButtonSkinH.type = GUITouchScrollButton.TouchScrollButtonType.OneOff;
		m_TouchScroll.m_Buttons.Add( StoreButtonSkinH );
		
		StoreButtonSkinI = new GUITouchScrollButton( OnBuySkinGirl, "Little Girl\nThe angry grand-daughter\nmaking gran proud!" );
		StoreButtonSkinI.SetIcon( StoreIconTextures.GranSkinGirl );
		StoreButtonSkinI.Level = 0;
		StoreButtonSkinI.MonetaryAmount = 60000;
		StoreButtonSkinI.type = GUITouchScrollButton.TouchScrollButtonType.OneOff;
		m_TouchScroll.m_Buttons.Add( StoreButtonSkinI );

		StoreButtonSkinJ = new GUITouchScrollButton( OnBuySkinNinja, "Ninja\nFor when you need the\nsilent treatment!" );
		StoreButtonSkinJ.SetIcon( StoreIconTextures.GranSkinNinja );
		StoreButtonSkinJ.Level = 0;
		StoreButtonSkinJ.MonetaryAmount = 70000;
		StoreButtonSkinJ.type = GUITouchScrollButton.TouchScrollButtonType.OneOff;
		m_TouchScroll.m_Buttons.Add( StoreButtonSkinJ );

		StoreButtonSkinF = new GUITouchScrollButton( OnBuySkinF, "Dino Gran\nIt's peanut butter jelly time!" );
		StoreButtonSkinF.LevelDescriptions = new string[3] { "Dino Gran\nUnlock by purchasing the\nresource pack.", "Dino Gran\nStomp all over the competition!", "Dino Gran\nStomp all over the competition!" };
		StoreButtonSkinF.SetIcon( StoreIconTextures.GranSkinDino );
		StoreButtonSkinF.Level = 0;
		StoreButtonSkinF.MonetaryAmount = 30000;
		StoreButtonSkinF.type = GUITouchScrollButton.TouchScrollButtonType.OneOff;
		// Skins F and G can only be unlocked by the in-app pack, so they carry InAppLocked and a
		// three-entry description list for locked, unlocked and equipped.
		StoreButtonSkinF.InAppLocked = true;
		m_TouchScroll.m_Buttons.Add( StoreButtonSkinF );
		
		StoreButtonSkinG = new GUITouchScrollButton( OnBuySkinG, "Penguin Gran\nGet your cool on!" );
		StoreButtonSkinG.LevelDescriptions = new string[3] { "Penguin Gran\nUnlock by purchasing the\nresource pack.", "Penguin Gran\nGet your cool on!", "Penguin Gran\nGet your cool on!" };
		StoreButtonSkinG.SetIcon( StoreIconTextures.GranSkinPenguin );
		StoreButtonSkinG.Level = 0;
		StoreButtonSkinG.MonetaryAmount = 30000;
		StoreButtonSkinG.type = GUITouchScrollButton.TouchScrollButtonType.OneOff;
		StoreButtonSkinG.InAppLocked = true;
		m_TouchScroll.m_Buttons.Add( StoreButtonSkinG );

		// The scroll list stays hidden until OpenStore activates it.
		m_TouchScroll.gameObject.active = false;
		
		float titleWidth = 192.0f * DrawingSettings.HeightMultiplier;
		float titleHeight = 73.0f * DrawingSettings.HeightMultiplier;

		StoreTitleRect = new Rect( Screen.width / 2 - titleWidth / 2, 10 * DrawingSettings.HeightMultiplier, titleWidth, titleHeight );
		
		float moreCoinsWidth = 370.0f * DrawingSettings.WidthMultiplier;
		float moreCoinsHeight = 122.0f * DrawingSettings.WidthMultiplier;
		
		StoreMoreCoinsRect = new Rect( Screen.width - moreCoinsWidth - 21 * DrawingSettings.HeightMultiplier, 824 * DrawingSettings.HeightMultiplier, moreCoinsWidth, moreCoinsHeight );
		
		m_ControlMoreCoinsButton = new GUIButtonControl( ButtonStyles.MoreCoins, "", new Rect( -15, -15, 370, 122 ), OnMoreCoinsPressed, AVScaleType.Width, new Vector2( 1, 1 ));
		// Set last: UpdateSkins and OpenStore both check this flag and rely on every store button
		// already existing.
		StoreTextures.Constructed = true;
	}

	/// <summary>
	/// Builds the in-run HUD rects and controls. The pause button is placed in the bottom-right
	/// corner, and the start-of-run power-up buttons are stacked above it.
	/// </summary>
	void ConstructHUD()
	{
		float pauseButtonWidth = 140.0f * DrawingSettings.HeightMultiplier;
		float pauseButtonHeight = 122.0f * DrawingSettings.HeightMultiplier;
		
		float pauseButtonXPos = Screen.width - pauseButtonWidth - 10 * DrawingSettings.HeightMultiplier;
		float pauseButtonYPos = Screen.height - pauseButtonHeight - 10 * DrawingSettings.HeightMultiplier;
		
		HUDPauseButtonRect = new Rect( pauseButtonXPos, pauseButtonYPos, pauseButtonWidth, pauseButtonHeight );
		
		// Super Boost sits one 122-unit row above the pause button, Boost two rows above and Super
		// Resurrection three.
		HUDTextures.RectSuperResurrection = new Rect( pauseButtonXPos, pauseButtonYPos - 122.0f * DrawingSettings.HeightMultiplier * 3, pauseButtonWidth, pauseButtonHeight );
		HUDTextures.RectBoost = new Rect( pauseButtonXPos, pauseButtonYPos - 122.0f * DrawingSettings.HeightMultiplier * 2, pauseButtonWidth, pauseButtonHeight );
		HUDTextures.RectSuperBoost = new Rect( pauseButtonXPos, pauseButtonYPos - 122.0f * DrawingSettings.HeightMultiplier, pauseButtonWidth, pauseButtonHeight );
		
		float hudScoreXPos = 10 * DrawingSettings.HeightMultiplier;
		float hudScoreYPos = 12 * DrawingSettings.HeightMultiplier;
		float hudScoreWidth = (float)(HUDTextures.HUDScoreTexture.width) * DrawingSettings.HeightMultiplier;
		float hudScoreHeight = (float)(HUDTextures.HUDScoreTexture.height) * DrawingSettings.HeightMultiplier;
		
		HUDScoreTextRect = new Rect( hudScoreXPos, hudScoreYPos, hudScoreWidth, hudScoreHeight );

		// The 430-unit multiplier bar is vertically centred, shifted down by 10 scaled units, on
		// the left edge.
		float multiplierWidth = 56.0f * DrawingSettings.HeightMultiplier;
		float multiplierHeight = 430.0f * DrawingSettings.HeightMultiplier;
		float multiplierYPos = Screen.height / 2 - multiplierHeight / 2 + 10 * DrawingSettings.HeightMultiplier;
		
		HUDMultiplierRect = new Rect( 15 * DrawingSettings.HeightMultiplier, multiplierYPos, multiplierWidth, multiplierHeight );
		HUDMultiplierTextRect = new Rect( HUDMultiplierRect.x, HUDMultiplierRect.y, 50 * DrawingSettings.HeightMultiplier, 60 * DrawingSettings.HeightMultiplier );
		
		float glowWidth = 86.0f * DrawingSettings.HeightMultiplier;
		float glowHeight = 86.0f * DrawingSettings.HeightMultiplier;

		// The glow rect is 15 scaled units up and left of the bar's corner, so the 86-unit glow
		// wraps the top of the bar.
		HUDMultiplierGlowRect = new Rect( HUDMultiplierRect.x - 15 * DrawingSettings.HeightMultiplier, HUDMultiplierRect.y - 15 * DrawingSettings.HeightMultiplier, glowWidth, glowHeight );
		
		float chavBashWidth = 142.0f * DrawingSettings.HeightMultiplier;
		float chavBashHeight = 30.0f * DrawingSettings.HeightMultiplier;
		
		HUDChavsBashedRect = new Rect( 0, 80 * DrawingSettings.HeightMultiplier,  chavBashWidth, chavBashHeight);
		HUDChavsBasedTextRect = new Rect( HUDChavsBashedRect.x + HUDChavsBashedRect.width + 5 * DrawingSettings.HeightMultiplier, HUDChavsBashedRect.y - 25f, HUDChavsBashedRect.width, HUDChavsBashedRect.height + 50 );
		
		// The chav-bash and distance panels are placed at x -15; UpdateHUD slides them in and out
		// by passing a horizontal offset to OnUpdate.
		m_GUIChavsBashedControl = new GUITextureControl( HUDTextures.stChavsBashedBack, new Rect( -15, 55, 266, 132 ), AVScaleType.Height );
		m_GUIChavsBashedControl.Children.Add( new GUITextureControl( HUDTextures.stChavsBashed, new Rect( 50, 51, 142, 30 ), AVScaleType.Height ) );
		m_GUIChavsBashedTextControl = new GUILabelControl( "0", new Rect( 200, 0, 266, 132 ), StyleCoinsText,AVScaleType.Height );
		m_GUIChavsBashedControl.Children.Add( m_GUIChavsBashedTextControl );
		
		m_GUIDistanceControl = new GUITextureControl( HUDTextures.stChavsBashedBack, new Rect( -15, 155, 266, 132 ), AVScaleType.Height);
		m_GUIDistanceTextControl = new GUILabelControl( "1000m", new Rect( 0, 0, 266, 132 ), StyleDistanceText,AVScaleType.Height );
		m_GUIDistanceControl.Children.Add( m_GUIDistanceTextControl );
		
		// The double-jump and resurrection counters are anchored to the right edge; UpdateHUD
		// shifts them left by 13 per character of their text.
		m_GUIDoubleJumpsRemaining = new GUITextureControl(HUDTextures.stDoubleJumpBack, new Rect( 113, 70, 200, 64), AVScaleType.Height );
		m_GUIDoubleJumpsRemaining.Anchor = new Vector2( 1, 0.0f );
		m_GUIDoubleJumpsText = new GUILabelControl( "0", new Rect( 68, 0, 200, 64 ), StyleCoinsText,AVScaleType.Height );
		m_GUIDoubleJumpsRemaining.Children.Add( m_GUIDoubleJumpsText );

		m_GUIResurrectionsRemaining = new GUITextureControl(HUDTextures.stResurrectionBack, new Rect( 113, 135, 200, 64), AVScaleType.Height );
		m_GUIResurrectionsRemaining.Anchor = new Vector2( 1, 0.0f );
		m_GUIResurrectionsText = new GUILabelControl( "0", new Rect( 68, 0, 200, 64 ), StyleCoinsText, AVScaleType.Height );
		m_GUIResurrectionsRemaining.Children.Add( m_GUIResurrectionsText );
		
		// These screen-space textures are hidden here and are not drawn until something else
		// activates them.
		HUDTextures.ScorePanelBack.texture = HUDTextures.s_TexScorePanelBack.Texture;
		HUDTextures.CoinPanelBack.texture = HUDTextures.s_TexCoinPanelBack.Texture;
		HUDTextures.ScorePanelBack.pixelInset = new Rect( 0, -69 * DrawingSettings.HeightMultiplier, 320 * DrawingSettings.HeightMultiplier, 64 * DrawingSettings.HeightMultiplier );
		HUDTextures.CoinPanelBack.pixelInset = new Rect( -186 * DrawingSettings.HeightMultiplier, -69 * DrawingSettings.HeightMultiplier, 186 * DrawingSettings.HeightMultiplier, 64 * DrawingSettings.HeightMultiplier );
		HUDTextures.CoinPanelBack.gameObject.active = false;
		HUDTextures.ScorePanelBack.gameObject.active = false;
	}
	
	/// <summary>
	/// Builds the tutorial cards and swipe arrows, all inactive. The jump, slide, corner, tilt and
	/// multiplier cards are children of the chav-bash card, so one OnUpdate or OnDraw on that card
	/// covers all six; each card shows only when it is active.
	/// </summary>
	public void ConstructTutorial()
	{
		GUITutorial.ControlChavBashTexture = new GUITextureControl( GUITutorial.ChavBashTex, new Rect( 0, 0, 480, 235 ), AVScaleType.Height, new Vector2( 0.5f, 0.5f ) );
		GUITutorial.ControlChavBashTexture.Active = false;
		GUITutorial.ControlJumpTexture = new GUITextureControl( GUITutorial.JumpTex, new Rect( 0, 0, 338, 272 ), AVScaleType.Height, new Vector2( 0.5f, 0.5f ) );
		GUITutorial.ControlJumpTexture.Active = false;
		GUITutorial.ControlChavBashTexture.Children.Add( GUITutorial.ControlJumpTexture );
		GUITutorial.ControlSlideTexture = new GUITextureControl( GUITutorial.SlideTex, new Rect( 0, 0, 390, 290 ), AVScaleType.Height, new Vector2( 0.5f, 0.5f ) );
		GUITutorial.ControlSlideTexture.Active = false;
		GUITutorial.ControlChavBashTexture.Children.Add( GUITutorial.ControlSlideTexture );
		GUITutorial.ControlCornerTexture = new GUITextureControl( GUITutorial.CornerTex, new Rect( 0, 0, 493, 215 ), AVScaleType.Height, new Vector2( 0.5f, 0.5f ) );
		GUITutorial.ControlCornerTexture.Active = false;
		GUITutorial.ControlChavBashTexture.Children.Add( GUITutorial.ControlCornerTexture );
		GUITutorial.ControlTiltTexture = new GUITextureControl( GUITutorial.TiltTex, new Rect( 0, 0, 438, 296 ), AVScaleType.Height, new Vector2( 0.5f, 0.5f ) );
		GUITutorial.ControlTiltTexture.Active = false;
		GUITutorial.ControlChavBashTexture.Children.Add( GUITutorial.ControlTiltTexture );
		GUITutorial.ControlMultiplierTexture = new GUITextureControl( GUITutorial.MultiplierTex, new Rect( 0, 0, 485, 311 ), AVScaleType.Height, new Vector2( 0.5f, 0.5f ) );
		GUITutorial.ControlMultiplierTexture.Active = false;
		GUITutorial.ControlChavBashTexture.Children.Add( GUITutorial.ControlMultiplierTexture );
		
		GUITutorial.ControlUpArrow = new GUITextureControl( GUITutorial.TexUpArrow, new Rect( 0, 0, 106, 208 ), AVScaleType.Height, new Vector2( 0.5f, 0.5f ) );
		GUITutorial.ControlUpArrow.Active = false;
		GUITutorial.ControlDownArrow = new GUITextureControl( GUITutorial.TexDownArrow, new Rect( 0, 0, 106, 208 ), AVScaleType.Height, new Vector2( 0.5f, 0.5f ) );
		GUITutorial.ControlDownArrow.Active = false;
		GUITutorial.ControlLeftArrow = new GUITextureControl( GUITutorial.TexLeftArrow, new Rect( 0, 0, 208, 106 ), AVScaleType.Height, new Vector2( 0.5f, 0.5f ) );
		GUITutorial.ControlLeftArrow.Active = false;
		GUITutorial.ControlRightArrow = new GUITextureControl( GUITutorial.TexRightArrow, new Rect( 0, 0, 208, 106 ), AVScaleType.Height, new Vector2( 0.5f, 0.5f ) );
		GUITutorial.ControlRightArrow.Active = false;
	}
	
	/// <summary>
	/// Assigns fonts and sizes to the shared styles. The score style's content offset is scaled so
	/// the text lines up with its panel at any resolution.
	/// </summary>
	public void SetupFonts()
	{
		SkinOptions.box.font = AVFontManager.Manager.GetFont( "", 22 );
		SkinOptions.button.font = AVFontManager.Manager.GetFont( "", 22 );
		SkinOptions.label.font = AVFontManager.Manager.GetFont( "", 41 );
		StyleCoinsText.font = AVFontManager.Manager.GetFont( "", 48 );
		StyleMoreCoinsButton.font = AVFontManager.Manager.GetFont( "", 60 );
		StyleMenuText.font = AVFontManager.Manager.GetFont( "", 48 );
		StyleScoreRect.font = AVFontManager.Manager.GetFont( "", 48 );
		StyleScoreRect.contentOffset = new Vector2( -25 * DrawingSettings.WidthMultiplier, 4 * DrawingSettings.HeightMultiplier );
		StyleGameText.font = AVFontManager.Manager.GetFont( "", 48 );
		StyleGameOverStatText.font = AVFontManager.Manager.GetFont( "", 60 );
		StyleDeathReason.font = AVFontManager.Manager.GetFont( "", 48 );
		StyleGameOverUpgradesAvailable.font = AVFontManager.Manager.GetFont( "", 30 );
		StyleDistanceText.font = AVFontManager.Manager.GetFont( "", 82 );
	}

	/// <summary>
	/// Pauses only during play: sets the Pause state, stops scaled time, and fills the pause panel
	/// from this run's score, distance, coins and combined multiplier.
	/// </summary>
	void OnApplicationPause()
	{
		if( GameData.GameState == GameState.Playing )
		{
			GameData.GameState = GameState.Pause;
			
			Time.timeScale = 0;
			
			GUIPause.LabelScoreText.DrawText = AVUtility.NumberWithCommas( (int) GameData.ScoreThisRun );
			GUIPause.LabelDistanceText.DrawText = AVUtility.NumberWithCommas( GameData.DistanceThisRun );
			GUIPause.LabelCoinsText.DrawText = AVUtility.NumberWithCommas( GameData.CoinsCollectedOnRun );
			// The displayed multiplier is the achievement-based ScoreMultiplier plus the run's
			// ScoreCoinMultiplier.
			GUIPause.LabelMultiplierText.DrawText = ( GameData.ScoreMultiplier + GameData.ScoreCoinMultiplier ).ToString();
		}
	}

	/// <summary>
	/// Same steps as OnApplicationPause, so a run interrupted by quitting is left in the paused
	/// state.
	/// </summary>
	void OnApplicationQuit()
	{
		if( GameData.GameState == GameState.Playing )
		{
			GameData.GameState = GameState.Pause;
			
			Time.timeScale = 0;
			
			GUIPause.LabelScoreText.DrawText = AVUtility.NumberWithCommas( (int) GameData.ScoreThisRun );
			GUIPause.LabelDistanceText.DrawText = AVUtility.NumberWithCommas( GameData.DistanceThisRun );
			GUIPause.LabelCoinsText.DrawText = AVUtility.NumberWithCommas( GameData.CoinsCollectedOnRun );
			GUIPause.LabelMultiplierText.DrawText = ( GameData.ScoreMultiplier + GameData.ScoreCoinMultiplier ).ToString();
		}
	}
#endregion

#region update

	public void OnUpdate()
	{
	}
	
	/// <summary>
	/// Converts the store-order SkinSelected into carousel order (7→5, 8→6, 9→7, 5→8, 6→9; 0–4 stay
	/// the same). It then sets up the carousel on that skin without animating, because forceStop is
	/// true, and picks the Run Again or Unlock Costume button.
	/// </summary>
	void ShowCurrentSkinInCharacterSelect()
	{
		Characters.Deactivate();
		
		m_CurrentSelectedSkin = PlayerData.SkinSelected;
		
		if (PlayerData.SkinSelected == 7) { m_CurrentSelectedSkin = 5; }
		if (PlayerData.SkinSelected == 8) { m_CurrentSelectedSkin = 6; }
		if (PlayerData.SkinSelected == 9) { m_CurrentSelectedSkin = 7; }
		if (PlayerData.SkinSelected == 5) { m_CurrentSelectedSkin = 8; }
		if (PlayerData.SkinSelected == 6) { m_CurrentSelectedSkin = 9; }
		
		StartCoroutine( MoveCurrentSkinSelection( m_CurrentSelectedSkin, true, true ) );
	
		DecideUnlockCostumeButton();
	}
	
	/// <summary>
	/// Chooses the death-screen button for the carousel skin. An unlocked skin shows Run Again and
	/// hides the padlock and Unlock Costume; a locked skin hides Run Again and shows Unlock
	/// Costume. Carousel index 0 is always unlocked. Indexes 5–9 check the H, girl, ninja, F and G
	/// flags, matching the carousel order.
	/// </summary>
	void DecideUnlockCostumeButton()
	{
		switch( m_CurrentSelectedSkin )
		{
			case 0:
				GUIGameover.ControlPadlock.Active = false;
				GUIGameover.ControlUnlockCostumeButton.Active = false;
				if (!GUIGameover.ControlRunAgainButton.Active) {
					GUIGameover.ControlRunAgainButton.Active = true;
				}
			break;
			case 1:
				if(PlayerData.SkinBUnlocked == 1)
				{
					if (!GUIGameover.ControlRunAgainButton.Active) {
						GUIGameover.ControlRunAgainButton.Active = true;
					}
					GUIGameover.ControlPadlock.Active = false;
					GUIGameover.ControlUnlockCostumeButton.Active = false;
				}
				else
				{
					GUIGameover.ControlRunAgainButton.Active = false;
					if (!GUIGameover.ControlUnlockCostumeButton.Active) {
						GUIGameover.ControlUnlockCostumeButton.Active = true;
					}
				}
			break;
			case 2:
				if(PlayerData.SkinCUnlocked == 1)
				{
					if (!GUIGameover.ControlRunAgainButton.Active) {
						GUIGameover.ControlRunAgainButton.Active = true;
					}
					GUIGameover.ControlPadlock.Active = false;
					GUIGameover.ControlUnlockCostumeButton.Active = false;
				}
				else
				{
					GUIGameover.ControlRunAgainButton.Active = false;
					if (!GUIGameover.ControlUnlockCostumeButton.Active) {
						GUIGameover.ControlUnlockCostumeButton.Active = true;
					}
				}
			break;
			case 3:
				if(PlayerData.SkinDUnlocked == 1)
				{
					if (!GUIGameover.ControlRunAgainButton.Active) {
						GUIGameover.ControlRunAgainButton.Active = true;
					}
					GUIGameover.ControlPadlock.Active = false;
					GUIGameover.ControlUnlockCostumeButton.Active = false;
				}
				else
				{
					GUIGameover.ControlRunAgainButton.Active = false;
					if (!GUIGameover.ControlUnlockCostumeButton.Active) {
						GUIGameover.ControlUnlockCostumeButton.Active = true;
					}
				}
			break;
			case 4:
				if(PlayerData.SkinEUnlocked == 1)
				{
					if (!GUIGameover.ControlRunAgainButton.Active) {
						GUIGameover.ControlRunAgainButton.Active = true;
					}
					GUIGameover.ControlPadlock.Active = false;
					GUIGameover.ControlUnlockCostumeButton.Active = false;
				}
				else
				{
					GUIGameover.ControlRunAgainButton.Active = false;
					if (!GUIGameover.ControlUnlockCostumeButton.Active) {
						GUIGameover.ControlUnlockCostumeButton.Active = true;
					}
				}
			break;
			case 5:
				if(PlayerData.SkinHUnlocked == 1)
				{
					if (!GUIGameover.ControlRunAgainButton.Active) {
						GUIGameover.ControlRunAgainButton.Active = true;
					}
					GUIGameover.ControlPadlock.Active = false;
					GUIGameover.ControlUnlockCostumeButton.Active = false;
				}
				else
				{
					GUIGameover.ControlRunAgainButton.Active = false;
					if (!GUIGameover.ControlUnlockCostumeButton.Active) {
						GUIGameover.ControlUnlockCostumeButton.Active = true;
					}
				}
			break;
			case 6:
				if(PlayerData.SkinGirlUnlocked == 1)
				{
					if (!GUIGameover.ControlRunAgainButton.Active) {
						GUIGameover.ControlRunAgainButton.Active = true;
					}
					GUIGameover.ControlPadlock.Active = false;
					GUIGameover.ControlUnlockCostumeButton.Active = false;
				}
				else
				{
					GUIGameover.ControlRunAgainButton.Active = false;
					if (!GUIGameover.ControlUnlockCostumeButton.Active) {
						GUIGameover.ControlUnlockCostumeButton.Active = true;
					}
				}
			break;
			case 7:
				if(PlayerData.SkinNinjaUnlocked == 1)
				{
					if (!GUIGameover.ControlRunAgainButton.Active) {
						GUIGameover.ControlRunAgainButton.Active = true;
					}
					GUIGameover.ControlPadlock.Active = false;
					GUIGameover.ControlUnlockCostumeButton.Active = false;
				}
				else
				{
					GUIGameover.ControlRunAgainButton.Active = false;
					if (!GUIGameover.ControlUnlockCostumeButton.Active) {
						GUIGameover.ControlUnlockCostumeButton.Active = true;
					}
				}
			break;
			case 8:
				if(PlayerData.SkinFUnlocked == 1)
				{
					if (!GUIGameover.ControlRunAgainButton.Active) {
						GUIGameover.ControlRunAgainButton.Active = true;
					}
					GUIGameover.ControlPadlock.Active = false;
					GUIGameover.ControlUnlockCostumeButton.Active = false;
				}
				else
				{
					GUIGameover.ControlRunAgainButton.Active = false;
					if (!GUIGameover.ControlUnlockCostumeButton.Active) {
						GUIGameover.ControlUnlockCostumeButton.Active = true;
					}
				}
			break;
			case 9:
				if(PlayerData.SkinGUnlocked == 1)
				{
					if (!GUIGameover.ControlRunAgainButton.Active) {
						GUIGameover.ControlRunAgainButton.Active = true;
					}
					GUIGameover.ControlPadlock.Active = false;
					GUIGameover.ControlUnlockCostumeButton.Active = false;
				}
				else
				{
					GUIGameover.ControlRunAgainButton.Active = false;
					if (!GUIGameover.ControlUnlockCostumeButton.Active) {
						GUIGameover.ControlUnlockCostumeButton.Active = true;
					}
				}
			break;
		}
	}
	
	/// <summary>
	/// Animates the carousel one step. left = true moves to the next index and false to the
	/// previous one, wrapping between 0 and 9; forceStop only lays out the current skin. The moving
	/// counter blocks overlapping runs and is decremented on every exit path. The animation lasts
	/// about 0.2 s, because timer grows by 5 × deltaTime.
	/// </summary>
	IEnumerator MoveCurrentSkinSelection( int skinFrom, bool left, bool forceStop )
	{
		if( moving > 0 )
		{
			yield break;
		}
		
		while( moving > 0 )
		{
			yield return new WaitForEndOfFrame();
		}
		
		moving++;
		
		float timer = 0.0f;
		float timeScale = 5.0f;

		Characters.Deactivate();
		
		GameObject skinA = null;
		GameObject skinB = null;
		GameObject skinC = null;
		GameObject skinD = null;
		
		bool characterLocked = false;
		bool previousCharacterLocked = false;
		
		// skinA is the previous skin, skinB the centred current skin, skinC the next skin, and
		// skinD the skin two steps away in the direction of travel, which grows in at the side.
		// For example, from 2 moving left: A Wonder, B Zombie, C Hippy, D Banana.
		switch( skinFrom )
		{
			case 0: 
				// characterLocked refers to the skin being moved to; it decides the padlock and
				// how bright that skin ends up.
				if( left && PlayerData.SkinBUnlocked == 0 )
				{
					characterLocked = true;
				}
				if( !left && PlayerData.SkinGUnlocked == 0 )
				{
					characterLocked = true;
				}
				skinA = Characters.GranPenguin;
				skinB = Characters.GranOriginal;
				skinC = Characters.GranWonder;
				skinD = left ? Characters.GranZombie : Characters.GranDino;
				break;
			case 1: 
				// previousCharacterLocked refers to the current skin, so a locked centre skin
				// starts its fade from 0.3 instead of 1.
				if( PlayerData.SkinBUnlocked == 0 )
				{
					previousCharacterLocked = true;
				}
				if( left && PlayerData.SkinCUnlocked == 0 )
				{
					characterLocked = true;
				}
				skinA = Characters.GranOriginal;
				skinB = Characters.GranWonder;
				skinC = Characters.GranZombie;
				skinD = left ? Characters.GranHippy : Characters.GranPenguin;
				break;
			case 2: 
				if( PlayerData.SkinCUnlocked == 0 )
				{
					previousCharacterLocked = true;
				}
				if( left && PlayerData.SkinDUnlocked == 0 )
				{
					characterLocked = true;
				}
				if( !left && PlayerData.SkinBUnlocked == 0 )
				{
					characterLocked = true;
				}
				skinA = Characters.GranWonder;
				skinB = Characters.GranZombie;
				skinC = Characters.GranHippy;
				skinD = left ? Characters.GranBanana : Characters.GranOriginal;
				break;
			case 3: 
				if( PlayerData.SkinDUnlocked == 0 )
				{
					previousCharacterLocked = true;
				}
				if( left && PlayerData.SkinEUnlocked == 0 )
				{
					characterLocked = true;
				}
				if( !left && PlayerData.SkinCUnlocked == 0 )
				{
					characterLocked = true;
				}
				skinA = Characters.GranZombie;
				skinB = Characters.GranHippy;
				skinC = Characters.GranBanana;
				skinD = left ? Characters.GranPanda : Characters.GranWonder;
				break;
			case 4: 
				if( PlayerData.SkinEUnlocked == 0 )
				{
					previousCharacterLocked = true;
				}
				if( left && PlayerData.SkinHUnlocked == 0 )
				{
					characterLocked = true;
				}
				if( !left && PlayerData.SkinDUnlocked == 0 )
				{
					characterLocked = true;
				}
				skinA = Characters.GranHippy;
				skinB = Characters.GranBanana;
				skinC = Characters.GranPanda;
				skinD = left ? Characters.GranGirl : Characters.GranZombie;
				break;
			case 5: 
				if( PlayerData.SkinHUnlocked == 0 )
				{
					previousCharacterLocked = true;
				}
				if( left && PlayerData.SkinGirlUnlocked == 0 )
				{
					characterLocked = true;
				}
				if( !left && PlayerData.SkinEUnlocked == 0 )
				{
					characterLocked = true;
				}
				skinA = Characters.GranBanana;
				skinB = Characters.GranPanda;
				skinC = Characters.GranGirl;
				skinD = left ? Characters.GranNinja : Characters.GranHippy;
				break;
			case 6: 
				if( PlayerData.SkinGirlUnlocked == 0 )
				{
					previousCharacterLocked = true;
				}
				if( left && PlayerData.SkinNinjaUnlocked == 0 )
				{
					characterLocked = true;
				}
				if( !left && PlayerData.SkinHUnlocked == 0 )
				{
					characterLocked = true;
				}
				skinA = Characters.GranPanda;
				skinB = Characters.GranGirl;
				skinC = Characters.GranNinja;
				skinD = left ? Characters.GranDino : Characters.GranBanana;
				break;
			case 7: 
				if( PlayerData.SkinNinjaUnlocked == 0 )
				{
					previousCharacterLocked = true;
				}
				if( left && PlayerData.SkinFUnlocked == 0 )
				{
					characterLocked = true;
				}
				if( !left && PlayerData.SkinGirlUnlocked == 0 )
				{
					characterLocked = true;
				}
				skinA = Characters.GranGirl;
				skinB = Characters.GranNinja;
				skinC = Characters.GranDino;
				skinD = left ? Characters.GranPenguin : Characters.GranPanda;
				break;
			case 8: 
				if( PlayerData.SkinFUnlocked == 0 )
				{
					previousCharacterLocked = true;
				}
				if( left && PlayerData.SkinGUnlocked == 0 )
				{
					characterLocked = true;
				}
				if( !left && PlayerData.SkinNinjaUnlocked == 0 )
				{
					characterLocked = true;
				}
				skinA = Characters.GranNinja;
				skinB = Characters.GranDino;
				skinC = Characters.GranPenguin;
				skinD = left ? Characters.GranOriginal : Characters.GranGirl;
				break;
			case 9: 
				if( PlayerData.SkinGUnlocked == 0 )
				{
					previousCharacterLocked = true;
				}
				if( !left && PlayerData.SkinFUnlocked == 0 )
				{
					characterLocked = true;
				}
				skinA = Characters.GranDino;
				skinB = Characters.GranPenguin;
				skinC = Characters.GranOriginal;
				skinD = left ? Characters.GranWonder : Characters.GranNinja;
				break;
		}
		
		SkinnedMeshRenderer rendA = null;
		SkinnedMeshRenderer rendB = null;
		SkinnedMeshRenderer rendC = null;
		SkinnedMeshRenderer rendD = null;
		
		GUIGameover.ControlTexLeft.Active = true;
		GUIGameover.ControlTexRight.Active = true;
		
		// Starting pose: A dim at x -0.2, B full size ×2 in the centre, C dim at x 0.2, and D at
		// scale 0 so it can grow in.
		if( skinA != null )
		{
			skinA.SetActiveRecursively( true );
			rendA = skinA.GetComponentInChildren<SkinnedMeshRenderer>();
			skinA.transform.localPosition = new Vector3(-0.2f, -0.1f, 1f);
			if (rendA != null) {
				rendA.material.color = new Color(0.2f,0.2f,0.2f,1);
			}
			skinA.transform.localScale = new Vector3( 1, 1, 1 );
		}
		if( skinB != null )
		{
			skinB.SetActiveRecursively( true );
			rendB = skinB.GetComponentInChildren<SkinnedMeshRenderer>();
			skinB.transform.localPosition = new Vector3(0f, -0.1f, 1f);
			if (rendB != null) {
				rendB.material.color = Color.white;
			}
			skinB.transform.localScale = new Vector3( 2, 2, 2 );
		}
		if( skinC != null )
		{
			skinC.SetActiveRecursively( true );
			rendC = skinC.GetComponentInChildren<SkinnedMeshRenderer>();
			skinC.transform.localPosition = new Vector3(0.2f, -0.1f, 1f);
			if (rendC != null) {
				rendC.material.color = new Color(0.1f,0.1f,0.1f,1);
			}
			skinC.transform.localScale = new Vector3( 1, 1, 1 );
		}
		if( skinD != null )
		{
			skinD.SetActiveRecursively( true );
			rendD = skinD.GetComponentInChildren<SkinnedMeshRenderer>();
			skinD.transform.localPosition = new Vector3(left ? 0.2f : -0.2f, -0.1f, 1f);
			if (rendD != null) {
				rendD.material.color = new Color(0.1f,0.2f,0.2f,1);
			}
			skinD.transform.localScale = new Vector3( 0, 0, 0 );
		}
		
		// Every dot is cleared here; the exit paths and the step below mark the right one.
		foreach( GUITextureControl texCon in GUIGameover.SelectionDots )
		{
			texCon.DrawTexture = GUIGameover.TextureCharacterDot;
		}
		
		if( characterLocked == true )
		{
			GUIGameover.ControlPadlock.Active = true;
		}
		else
		{
			GUIGameover.ControlPadlock.Active = false;
		}
		
		// With forceStop the layout above is the result: the current dot is marked and no
		// animation runs.
		if( forceStop == true )
		{
			moving--;
			GUIGameover.SelectionDots[m_CurrentSelectedSkin].DrawTexture = GUIGameover.TextureCharacterDotSelect;
			yield break;
		}
		
		// Every case from 0 to 9 assigns all four skins, so these exits only apply when skinFrom
		// is outside that range.
		if( left && skinC == null )
		{
			moving--;
			GUIGameover.SelectionDots[m_CurrentSelectedSkin].DrawTexture = GUIGameover.TextureCharacterDotSelect;
			yield break;
		}
		
		if( !left && skinA == null )
		{
			moving--;
			GUIGameover.SelectionDots[m_CurrentSelectedSkin].DrawTexture = GUIGameover.TextureCharacterDotSelect;
			yield break;
		}
		
		// left advances the index and right goes back, with wrap-around: 9 + 1 becomes 0, and 0 −
		// 1 becomes 9.
		if( !left )
		{
			m_CurrentSelectedSkin--;
		}
		else
		{
			m_CurrentSelectedSkin++;
		}
		
		if( m_CurrentSelectedSkin < 0 )
		{
			m_CurrentSelectedSkin = 9;
		}
		
		if( m_CurrentSelectedSkin > 9 )
		{
			m_CurrentSelectedSkin = 0;
		}
		
		GUIGameover.SelectionDots[m_CurrentSelectedSkin].DrawTexture = GUIGameover.TextureCharacterDotSelect;

		// The buttons are switched before the animation, so they already match the destination
		// skin while it plays.
		DecideUnlockCostumeButton();
		
		bool movingCharacters = true;
		while( movingCharacters == true )
		{
			// On the frame timer reaches 1 it is clamped and one last pass runs, so every skin
			// ends exactly at its target pose.
			if( timer >= 1.0f )
			{
				timer = 1.0f;
				movingCharacters = false;
			}
			
			// Moving left: A shrinks away, B shrinks from 2 to 1 while moving to -0.2 and dimming
			// to 0.1, C grows to 2 while moving to centre and brightening to 1 (0.3 if locked),
			// and D grows from 0 to 1 at x 0.2.
			if( left == true )
			{
				if( skinA != null )
				{
					float skinAScale = Mathf.Lerp( 1, 0, timer );

                    skinA.transform.localScale = new Vector3( skinAScale, skinAScale, skinAScale );
				}
				
				if( skinB != null )
				{
					float skinBScale = Mathf.Lerp( 2, 1, timer );
					skinB.transform.localScale = new Vector3( skinBScale, skinBScale, skinBScale );
					
					float skinBXPos = Mathf.Lerp( 0, -0.2f, timer );
					skinB.transform.localPosition = new Vector3( skinBXPos, -0.1f, 1f );
					
					float skinBColor = Mathf.Lerp( previousCharacterLocked ? 0.3f : 1.0f, 0.1f, timer );
					
					foreach( Material m in rendB.materials)
					{
						m.color = new Color( skinBColor, skinBColor, skinBColor, 1 );
					}
				}
				
				if( skinC != null )
				{
					float skinCScale = Mathf.Lerp( 1, 2, timer );
					skinC.transform.localScale = new Vector3( skinCScale, skinCScale, skinCScale );
					
					float skinCXPos = Mathf.Lerp( 0.2f, 0, timer );
					skinC.transform.localPosition = new Vector3( skinCXPos, -0.1f, 1f );
					
					float skinCColor = Mathf.Lerp( 0.1f, characterLocked ? 0.3f : 1.0f, timer );
					
					foreach( Material m in rendC.materials)
					{
						m.color = new Color( skinCColor, skinCColor, skinCColor, 1 );
					}
				}
				
				if( skinD != null )
				{
					float skinDScale = Mathf.Lerp( 0, 1, timer );
					skinD.transform.localScale = new Vector3( skinDScale, skinDScale, skinDScale );

					foreach( Material m in rendD.materials)
					{
						m.color = new Color( 0.1f, 0.1f, 0.1f, 1 );
					}
				}
			}
			else
			{
				// Moving right mirrors the left case: A takes the centre, B moves to +0.2 and
				// dims, C shrinks away, and D grows in at x -0.2.
				if( skinA != null )
				{
					float skinAScale = Mathf.Lerp( 1, 2, timer );
					skinA.transform.localScale = new Vector3( skinAScale, skinAScale, skinAScale );
					
					float skinAXPos = Mathf.Lerp( -0.2f, 0, timer );
					skinA.transform.localPosition = new Vector3( skinAXPos, -0.1f, 1f );
					
					float skinAColor = Mathf.Lerp( 0.1f, characterLocked ? 0.3f : 1.0f, timer );
					
					foreach( Material m in rendA.materials)
					{
						m.color = new Color( skinAColor, skinAColor, skinAColor, 1 );
					}
				}
				
				if( skinB != null )
				{
					float skinBScale = Mathf.Lerp( 2, 1, timer );
					skinB.transform.localScale = new Vector3( skinBScale, skinBScale, skinBScale );
					
					float skinBXPos = Mathf.Lerp( 0, 0.2f, timer );
					skinB.transform.localPosition = new Vector3( skinBXPos, -0.1f, 1f );
					
					float skinBColor = Mathf.Lerp( previousCharacterLocked ? 0.3f : 1.0f, 0.1f, timer );
					
					foreach( Material m in rendB.materials)
					{
						m.color = new Color( skinBColor, skinBColor, skinBColor, 1 );
					}
				}
				
				if( skinC != null )
				{
					float skinCScale = Mathf.Lerp( 1, 0, timer );
					skinC.transform.localScale = new Vector3( skinCScale, skinCScale, skinCScale ); 
				}
				
				if( skinD != null )
				{
					float skinDScale = Mathf.Lerp( 0, 1, timer );
					skinD.transform.localScale = new Vector3( skinDScale, skinDScale, skinDScale );
					foreach( Material m in rendD.materials)
					{
                        m.color = new Color( 0.1f, 0.1f, 0.1f, 1 );
					}
				}
			}
			
			timer += Time.deltaTime * timeScale;
			
			yield return new WaitForEndOfFrame();
		}
		
		moving--;
	}

	/// <summary>
	/// Asks the in-app service for completed purchases once a second while the more-coins screen is
	/// open; it ends as soon as the game state changes.
	/// </summary>
	IEnumerator CheckPurchases()
	{
		while( GameData.GameState == GameState.MenuMoreCoins )
		{
			if( AVInAppUnity.Instance != null )
			{
				AVInAppUnity.Instance.CheckForCompletedPurchases();
			}
			yield return new WaitForSeconds( 1.0f );
		}
	}

	/// <summary>
	/// While the mouse or a touch is held, every slider gets the pointer position. y is flipped
	/// because input measures from the bottom and GUI rects from the top.
	/// </summary>
	void UpdateOptions()
	{		
		if( Input.GetMouseButton( 0 ) )
		{
			m_SensitivitySlider.UpdateSlider( new Vector2( Input.mousePosition.x, -Input.mousePosition.y + Screen.height ) );
			m_SoundSlider.UpdateSlider( new Vector2( Input.mousePosition.x, -Input.mousePosition.y + Screen.height ) );
			m_MusicSlider.UpdateSlider( new Vector2( Input.mousePosition.x, -Input.mousePosition.y + Screen.height ) );
		}
		
		// The music volume follows the slider at once as a preview; the values are only written to
		// PlayerData when Back is pressed.
		if( m_MusicSource.volume != m_MusicSlider.sliderPos )
		{
			m_MusicSource.volume = m_MusicSlider.sliderPos;
		}
		
		MinusA.OnUpdate( m_ScreenRect );
		MinusB.OnUpdate( m_ScreenRect );
		MinusC.OnUpdate( m_ScreenRect );
		
		PlusA.OnUpdate( m_ScreenRect );
		PlusB.OnUpdate( m_ScreenRect );
		PlusC.OnUpdate( m_ScreenRect );
	}
	
	/// <summary>
	/// Per-frame death-screen update: run labels, the upgrade badge, the pulsing high-score star,
	/// and carousel input from keys, taps and Escape.
	/// </summary>
	void UpdateDeathMenu()
	{  		
		GUIGameover.LabelScoreText.DrawText = AVUtility.NumberWithCommas( (int) GameData.ScoreThisRun );
		
		StringBuilder distance = new StringBuilder();
		
		distance.Append( AVUtility.NumberWithCommas( GameData.DistanceThisRun ) );
		distance.Append( "m" );
		
		GUIGameover.LabelDistanceText.DrawText = distance.ToString();
		GUIGameover.LabelCoinsText.DrawText = AVUtility.NumberWithCommas( GameData.CoinsCollectedOnRun );
		
		StringBuilder multiplier = new StringBuilder();
		
		multiplier.Append( ( GameData.ScoreMultiplier + GameData.ScoreCoinMultiplier ).ToString() );
		multiplier.Append( "x" );
		
		GUIGameover.LabelMultiplierText.DrawText = multiplier.ToString();
		
		// With any affordable upgrade, the store button pulses and shows the count; otherwise the
		// badge is hidden and the pulse stops.
		if( m_UpgradesAvailable > 0 )
		{
			GUIGameover.LabelStoreCount.DrawText = m_UpgradesAvailable.ToString();
			GUIGameover.LabelStoreCount.Active = true;
			GUIGameover.ControlStoreCount.Active = true;
			GUIGameover.ButtonStore.Pulsing = true;
		}
		else
		{
			GUIGameover.LabelStoreCount.Active = false;
			GUIGameover.ControlStoreCount.Active = false;
			GUIGameover.ButtonStore.Pulsing = false;
		}
		
		GUIGameover.ControlBackPanel.OnUpdate( m_ScreenRect, new Vector2( 0.5f, 0.0f ) );
		GUIGameover.ButtonStore.OnUpdate( m_ScreenRect );
		
		// The star size offset bounces between -20 and 0 at 60 units per second, so each half of
		// the pulse takes about a third of a second.
		if( highscoreBounceUp == true )
		{
			m_HighscoreSizeOffset += 60.0f * Time.deltaTime;
			
			if( m_HighscoreSizeOffset > 0.0f )
			{
				highscoreBounceUp = false;
			}
		}
		else
		{
			m_HighscoreSizeOffset -= 60.0f * Time.deltaTime;
			
			if( m_HighscoreSizeOffset < -20.0f )
			{
				highscoreBounceUp = true;
			}
		}
		
		Vector2 hsRectCentre = new Vector2( Screen.width / 2 + 160 * DrawingSettings.HeightMultiplier, 110 * DrawingSettings.HeightMultiplier );

		// The offset is added to the texture's own size before scaling, and the rect stays centred
		// on hsRectCentre, so the star grows and shrinks about its middle.
		float starW = ( (float) GUIGameover.TextureHighScoreStar.width + m_HighscoreSizeOffset ) * DrawingSettings.HeightMultiplier;
		float starH = ( (float) GUIGameover.TextureHighScoreStar.height + m_HighscoreSizeOffset ) * DrawingSettings.HeightMultiplier;
		
		float textW = (float) GUIGameover.TextureHighScoreText.width * DrawingSettings.HeightMultiplier;
		float textH = (float) GUIGameover.TextureHighScoreText.height * DrawingSettings.HeightMultiplier;
		
		GUIGameover.RectHighScoreStar = new Rect( hsRectCentre.x - starW / 2, hsRectCentre.y - starH / 2, starW, starH );
		GUIGameover.RectHighScoreText = new Rect( hsRectCentre.x - textW / 2, hsRectCentre.y - textH / 2, textW, textH );
		
		// The left arrow key moves back and the right arrow key advances, the same as the tap
		// zones below.
		if( Input.GetKeyDown( KeyCode.LeftArrow ) == true )
		{
			StartCoroutine( MoveCurrentSkinSelection( m_CurrentSelectedSkin, false, false ) );
		}
		
		if( Input.GetKeyDown( KeyCode.RightArrow ) == true )
		{
			StartCoroutine( MoveCurrentSkinSelection( m_CurrentSelectedSkin, true, false ) );
		}
		
		if( Input.GetMouseButtonDown( 0 ) == true )
		{
			// Taps count only in a band 420–580 scaled units up from the bottom: right of 440
			// advances, left of 200 goes back, and between 290 and 380 presses Unlock Costume.
			if( Input.mousePosition.y > 420 * DrawingSettings.HeightMultiplier && Input.mousePosition.y < 580f * DrawingSettings.HeightMultiplier)
			{
				if( Input.mousePosition.x > 440 * DrawingSettings.WidthMultiplier)
				{
					StartCoroutine( MoveCurrentSkinSelection( m_CurrentSelectedSkin, true, false ) );
				}
				if( Input.mousePosition.x < 200 * DrawingSettings.WidthMultiplier)
				{
					StartCoroutine( MoveCurrentSkinSelection( m_CurrentSelectedSkin, false, false ) );
				}
				if( Input.mousePosition.x > 290 * DrawingSettings.WidthMultiplier && Input.mousePosition.x < 380f * DrawingSettings.WidthMultiplier)
				{
					OnUnlockCostumePressed();
				}
			}
		}
		
		
		// Escape leaves the death screen for the main menu.
		if (Input.GetKey(KeyCode.Escape)) {
			OnHomePressed();
		}
		
	}
	
	/// <summary>
	/// On the death screen, a left swipe advances the carousel and a right swipe goes back.
	/// </summary>
	void OnSwipeReceived( object sender, InputManager.Swipe s )
	{
		if( GameData.GameState == GameState.Death )
		{
			if( s == InputManager.Swipe.Left )
			{
				StartCoroutine( MoveCurrentSkinSelection( m_CurrentSelectedSkin, true, false ) );
			}
			
			if( s == InputManager.Swipe.Right )
			{
				StartCoroutine( MoveCurrentSkinSelection( m_CurrentSelectedSkin, false, false ) );
			}
		}
	}

	/// <summary>
	/// Bobs the scroll arrows: the offset moves between 0 and 5 at 50 units per second, so each
	/// direction takes 0.1 s.
	/// </summary>
	void UpdateScrollArrows()
	{
		if( arrowsUp )
		{
			m_ArrowOffset += 50.0f * Time.deltaTime;
			
			if( m_ArrowOffset > 5.0f )
			{
				m_ArrowOffset = 5.0f;
				
				arrowsUp = false;
			}
		}
		else
		{
			m_ArrowOffset -= 50.0f * Time.deltaTime;
			
			if( m_ArrowOffset < 0.0f )
			{
				m_ArrowOffset = 0.0f;
				arrowsUp = true;
			}
		}
	}
	
	/// <summary>
	/// Per-frame HUD update during a run: score text, boost availability, multiplier bar, slide-in
	/// chav-bash and distance panels, consumable counters and tutorial cards.
	/// </summary>
	void UpdateHUD()
	{	
		score = ( (int)GameData.ScoreThisRun ).ToString();
		
		// Boost availability is only refreshed in the first 30 m and while no boost runs, so it
		// keeps its last value after that.
		if (GameData.DistanceThisRun < 30
		    && !GameData.IsBoosting
		    && !GameData.IsSuperBoosting )
		{
			if (GameData.BoostQuantity > 0) {
				canBoost = true;
			} else {
				canBoost = false;	
			}
			
			if (GameData.SuperBoostQuantity > 0) {
				canSuperBoost = true;
			} else {
				canSuperBoost = false;	
			}
		}
		
		HUDScoreRect = new Rect( 0, 5 * DrawingSettings.HeightMultiplier, 320 * DrawingSettings.HeightMultiplier, 64 * DrawingSettings.HeightMultiplier );
		// The coin panel moves 18 pixels left for each character of the coin string, so longer
		// numbers stay on screen.
		HUDCoinsTextureRect = new Rect( Screen.width - 80 * DrawingSettings.HeightMultiplier - ( GameData.CoinHUDString.Length * 18 ), 5 * DrawingSettings.HeightMultiplier, HUDTextures.HUDCoinBack.width * DrawingSettings.HeightMultiplier, HUDTextures.HUDCoinBack.height * DrawingSettings.HeightMultiplier );
		HUDCoinsRect = new Rect( Screen.width - 500 - 10 * DrawingSettings.HeightMultiplier, 5 * DrawingSettings.HeightMultiplier, 500, HUDTextures.HUDCoinBack.height * DrawingSettings.HeightMultiplier );
		
		// Each frame moves halfway to the target: from 0 towards 1 the bar shows 0.5, 0.75, 0.875
		// and so on.
		HUDDisplayedMultiplier = ( HUDDisplayedMultiplier + GameData.MultiplierHeight ) / 2.0f;
		
		float multiplierFillHeight = 376.0f * HUDDisplayedMultiplier * DrawingSettings.HeightMultiplier;
		float multiplierFillWidth = 23.0f * DrawingSettings.HeightMultiplier;
		
		// The fill is drawn upwards from 5 scaled units above the bar's bottom, centred in the
		// bar's width; 376 scaled units is a full bar.
		HUDMultiplierFillRect = new Rect( HUDMultiplierRect.x + HUDMultiplierRect.width / 2 - multiplierFillWidth / 2, HUDMultiplierRect.height + HUDMultiplierRect.y - multiplierFillHeight - 5 * DrawingSettings.HeightMultiplier, multiplierFillWidth, multiplierFillHeight );
		
		// Counts down every frame; OnGUIPlaying draws the glow while the value is above zero.
		GameData.MultiplierGlowTime -= Time.deltaTime;
		
		if(  GameData.PlayerCurrentCell.CellType == enCellType.ChavBash )
		{
			// The panel shows ChavsHit − 1.
			m_GUIChavsBashedTextControl.DrawText = ( GameData.ChavsHit - 1 ).ToString();
			
			// On a chav-bash cell the panel slides in at 700 pixels per second until its offset
			// reaches 0; elsewhere it slides out to −300 × WidthMultiplier. OnGUIPlaying stops
			// drawing it once the offset is at or below −150.
			if( ChavBashRectOffset < 0.0f )
			{
				ChavBashRectOffset += 700 * Time.deltaTime;
				
				if( ChavBashRectOffset > 0.0f )
				{
					ChavBashRectOffset = 0.0f;
				}
			}
			
		}
		else if( ChavBashRectOffset > -300 * DrawingSettings.WidthMultiplier )
		{
			ChavBashRectOffset -= 700 * Time.deltaTime;
			if( ChavBashRectOffset < -300 * DrawingSettings.WidthMultiplier )
			{
				ChavBashRectOffset = -300 * DrawingSettings.WidthMultiplier;
			}
		}
		
		m_GUIChavsBashedControl.OnUpdate( new Rect( ChavBashRectOffset, 0, 0, 0 ) );
		
		// On each multiple of 250 m, for example 500, the banner text is set and two seconds are
		// armed. While the distance stays on that multiple, the timer is re-armed every frame, so
		// the two seconds run from the last such frame.
		if( GameData.DistanceThisRun % 250 == 0 && GameData.DistanceThisRun > 0 )
		{
			m_GUIDistanceTextControl.DrawText = AVUtility.NumberWithCommas( GameData.DistanceThisRun ) + "m";
			DistanceRectDisplaying = true;
			DistanceRectDisplayTimer = 2.0f;
		}
		
		if( DistanceRectDisplaying == true )
		{
			if( DistanceRectDisplayOffset < 0.0f )
			{
				DistanceRectDisplayOffset += 700 * Time.deltaTime;
				
				if( DistanceRectDisplayOffset > 0.0f )
				{
					DistanceRectDisplayOffset = 0.0f;
				}
			}
			
			DistanceRectDisplayTimer -= Time.deltaTime;
			
			if( DistanceRectDisplayTimer <= 0 )
			{
				DistanceRectDisplaying = false;
			}
		}
		else if( DistanceRectDisplayOffset > -300 * DrawingSettings.WidthMultiplier )
		{
			DistanceRectDisplayOffset -= 700 * Time.deltaTime;
			if( DistanceRectDisplayOffset < -300 * DrawingSettings.WidthMultiplier )
			{
				DistanceRectDisplayOffset = -300 * DrawingSettings.WidthMultiplier;
			}
		}
		
		// Escape or P pauses through the same path as an application pause.
		if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.P)) {
			OnApplicationPause();
		}
		
		m_GUIDistanceControl.OnUpdate( new Rect( DistanceRectDisplayOffset, 0, 0, 0 ) );
		
		m_GUIDoubleJumpsRemaining.OnUpdate( new Rect( GameData.DoubleJumpHUDString.Length * -13, 0, Screen.width, Screen.height ) );
		m_GUIDoubleJumpsText.DrawText = GameData.DoubleJumpHUDString;

		m_GUIResurrectionsRemaining.OnUpdate( new Rect( GameData.ResurrectionHUDString.Length * -13, 0, Screen.width, Screen.height ) );
		m_GUIResurrectionsText.DrawText = GameData.ResurrectionHUDString;
		
		GUITutorial.ControlChavBashTexture.OnUpdate( m_ScreenRect );
		
		// After the 2.5-second hold, TutorialAlpha falls by 1.25 per second, so a card takes 0.8 s
		// to fade out. At zero all cards are deactivated.
		if( m_TutorialDisplayTime <= 0.0f )
		{
			GUITutorial.TutorialAlpha -= 1.25f * Time.deltaTime;
			if( GUITutorial.TutorialAlpha <= 0 )
			{
				GUITutorial.ControlChavBashTexture.Active = false;
				GUITutorial.ControlJumpTexture.Active = false;
				GUITutorial.ControlSlideTexture.Active = false;
				GUITutorial.ControlCornerTexture.Active = false;
				GUITutorial.ControlTiltTexture.Active = false;
				GUITutorial.ControlMultiplierTexture.Active = false;
			}
		}
		else
		{
			m_TutorialDisplayTime -= Time.deltaTime;
		}
		
		// Cards trigger at 50, 175, 350, 525, 725 and 1000 m. Every card already reached gets the
		// current alpha each frame, but only active cards are drawn; a new card resets the hold
		// and the alpha to full.
		if( GameData.IsInTutorial == true )
		{
			if( GameData.DistanceThisRun >= 50 )
			{
				GUITutorial.ControlChavBashTexture.Alpha = GUITutorial.TutorialAlpha;
				if( m_TutorialChavBashShown == false )
				{
					GUITutorial.ControlChavBashTexture.Active = true;
					m_TutorialDisplayTime = 2.5f;
					m_TutorialChavBashShown = true;
					GUITutorial.TutorialAlpha = 1;
				}
			}
			
			if( GameData.DistanceThisRun >= 175 )
			{
				GUITutorial.ControlJumpTexture.Alpha = GUITutorial.TutorialAlpha;
				if( m_TutorialJumpShown == false )
				{
					// Three arrows for one card start 50 m apart and move 100 pixels through the
					// screen centre in the swipe direction.
					StartCoroutine( ShowTutorialArrow( GUITutorial.ControlUpArrow, 225.0f, 0.1f, new Vector2( Screen.width / 2, Screen.height / 2 + 100 ), new Vector2( Screen.width / 2, Screen.height / 2 - 100 ) ) );
					StartCoroutine( ShowTutorialArrow( GUITutorial.ControlUpArrow, 275.0f, 0.1f, new Vector2( Screen.width / 2, Screen.height / 2 + 100 ), new Vector2( Screen.width / 2, Screen.height / 2 - 100 ) ) );
					StartCoroutine( ShowTutorialArrow( GUITutorial.ControlUpArrow, 325.0f, 0.1f, new Vector2( Screen.width / 2, Screen.height / 2 + 100 ), new Vector2( Screen.width / 2, Screen.height / 2 - 100 ) ) );
					GUITutorial.ControlJumpTexture.Active = true;
					m_TutorialDisplayTime = 2.5f;
					m_TutorialJumpShown = true;
					GUITutorial.TutorialAlpha = 1;
				}
			}
			
			if( GameData.DistanceThisRun >= 350 )
			{
				GUITutorial.ControlSlideTexture.Alpha = GUITutorial.TutorialAlpha;
				if( m_TutorialSlideShown == false )
				{
					StartCoroutine( ShowTutorialArrow( GUITutorial.ControlDownArrow, 400.0f, 0.1f, new Vector2( Screen.width / 2, Screen.height / 2 - 100 ), new Vector2( Screen.width / 2, Screen.height / 2 + 100 ) ) );
					StartCoroutine( ShowTutorialArrow( GUITutorial.ControlDownArrow, 450.0f, 0.1f, new Vector2( Screen.width / 2, Screen.height / 2 - 100 ), new Vector2( Screen.width / 2, Screen.height / 2 + 100 ) ) );
					StartCoroutine( ShowTutorialArrow( GUITutorial.ControlDownArrow, 500.0f, 0.1f, new Vector2( Screen.width / 2, Screen.height / 2 - 100 ), new Vector2( Screen.width / 2, Screen.height / 2 + 100 ) ) );
					GUITutorial.ControlSlideTexture.Active = true;
					m_TutorialDisplayTime = 2.5f;
					m_TutorialSlideShown = true;
					GUITutorial.TutorialAlpha = 1;
				}
			}
			
			if( GameData.DistanceThisRun >= 525 )
			{
				GUITutorial.ControlCornerTexture.Alpha = GUITutorial.TutorialAlpha;
				if( m_TutorialCornersShown == false )
				{
					StartCoroutine( ShowTutorialArrow( GUITutorial.ControlLeftArrow, 600.0f, 0.1f, new Vector2( Screen.width / 2 + 100, Screen.height / 2 ), new Vector2( Screen.width / 2 - 100, Screen.height / 2 ) ) );
					StartCoroutine( ShowTutorialArrow( GUITutorial.ControlRightArrow, 650.0f, 0.1f, new Vector2( Screen.width / 2 - 100, Screen.height / 2 ), new Vector2( Screen.width / 2 + 100, Screen.height / 2 ) ) );
					StartCoroutine( ShowTutorialArrow( GUITutorial.ControlLeftArrow, 700.0f, 0.1f, new Vector2( Screen.width / 2 + 100, Screen.height / 2 ), new Vector2( Screen.width / 2 - 100, Screen.height / 2 ) ) );
					GUITutorial.ControlCornerTexture.Active = true;
					m_TutorialDisplayTime = 2.5f;
					m_TutorialCornersShown = true;
					GUITutorial.TutorialAlpha = 1;
				}
			}
			
			if( GameData.DistanceThisRun >= 725 )
			{
				GUITutorial.ControlTiltTexture.Alpha = GUITutorial.TutorialAlpha;
				if( m_TutorialLeanShown == false )
				{
					GUITutorial.ControlTiltTexture.Active = true;
					m_TutorialDisplayTime = 2.5f;
					m_TutorialLeanShown = true;
					GUITutorial.TutorialAlpha = 1;
				}
			}
			
			if( GameData.DistanceThisRun >= 1000 )
			{
				GUITutorial.ControlMultiplierTexture.Alpha = GUITutorial.TutorialAlpha;
				if( m_TutorialMultiplierShown == false )
				{
					GUITutorial.ControlMultiplierTexture.Active = true;
					m_TutorialDisplayTime = 2.5f;
					m_TutorialMultiplierShown = true;
					GUITutorial.TutorialAlpha = 1;
				}
			}
		}
	}
	
	/// <summary>
	/// Waits frame by frame until DistanceThisRun reaches distance and PlayerTimer is not below the
	/// timer value, which is reset to 0 first. It then moves the arrow from src to dst over about
	/// one second, with alpha sin(t × 3.14) rising and falling. cancelArrows ends it at any point;
	/// if it ends after the arrow was shown, the arrow is deactivated.
	/// </summary>
	IEnumerator ShowTutorialArrow( GUITextureControl arrowControl, float distance, float timer, Vector2 src, Vector2 dst )
	{
		Rect drawRect = new Rect();
		
		float t = 0.0f;
		timer = 0.0f;
		
		if( cancelArrows == true )
		{
			yield break;
		}
		
		while( GameData.PlayerTimer < timer || GameData.DistanceThisRun < distance )
		{
			if( cancelArrows == true )
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		
		arrowControl.Active = true;
		arrowControl.Alpha = 1;
		
		while( t < 1.0f && cancelArrows == false )
		{
			t += Time.deltaTime;
			
			drawRect.x = Mathf.Lerp( src.x, dst.x, t );
			drawRect.y = Mathf.Lerp( src.y, dst.y, t );
			
			arrowControl.Alpha = Mathf.Sin( t * 3.14f );
			
			arrowControl.OnUpdate( drawRect );
			
			yield return new WaitForEndOfFrame();
		}
		
		arrowControl.Active = false;
	}
	
	/// <summary>
	/// Counts the six levelled upgrades that are below level 5 and whose next-level price the
	/// player can pay from CoinsToSpend; consumables and skins are not counted. UpdateDeathMenu
	/// shows the result.
	/// </summary>
	public void UpdateNumUpgradesAvailable()
	{
		m_UpgradesAvailable = 0;
		
		if( PlayerData.TimeSlow < 5 && GameData.CoinsToSpend >= PlayerData.TimeSlowPrices[PlayerData.TimeSlow] )
		{
			m_UpgradesAvailable++;
		}
		
		if( PlayerData.Sprint < 5 && GameData.CoinsToSpend >= PlayerData.SprintPrices[PlayerData.Sprint] )
		{
			m_UpgradesAvailable++;
		}
		
		if( PlayerData.Invincibility < 5 && GameData.CoinsToSpend >= PlayerData.InvincibilityPrices[PlayerData.Invincibility] )
		{
			m_UpgradesAvailable++;
		}
		
		if( PlayerData.CoinMultiplier < 5 && GameData.CoinsToSpend >= PlayerData.CoinMultiplierPrices[PlayerData.CoinMultiplier] )
		{
			m_UpgradesAvailable++;
		}
		
		if( PlayerData.Magnet < 5 && GameData.CoinsToSpend >= PlayerData.MagnetPrices[PlayerData.Magnet] )
		{
			m_UpgradesAvailable++;
		}
		
		if( PlayerData.TripleValue < 5 && GameData.CoinsToSpend >= PlayerData.TripleValuePrices[PlayerData.TripleValue] )
		{
			m_UpgradesAvailable++;
		}
	}
	
	/// <summary>
	/// Sets ScoreMultiplier to 1 plus the number of achievements whose Progress has reached Goal;
	/// for example, three completed give 4. Icons and statistic labels are only touched once
	/// ConstructAchievements has built them.
	/// </summary>
	public void UpdateAchievements()
	{
		GameData.ScoreMultiplier = 1;
		
		for( int i = 0; i < AchievementData.Achievements.Length; i++ )
		{
			if( AchievementData.Achievements[i].Progress >= AchievementData.Achievements[i].Goal )
			{
				GameData.ScoreMultiplier++;
				if( GUIAchievements.AchievementIcons != null )
				{
					GUIAchievements.AchievementIcons[i].DrawTex = GUIAchievements.TextureAchievementOn;
				}
			}
			else if( GUIAchievements.AchievementIcons != null )
			{
				GUIAchievements.AchievementIcons[i].DrawTex = GUIAchievements.TextureAchievementOff;
			}
		}
		
		if( GUIAchievements.AchievementIcons != null )
		{
			GUIAchievements.LabelMultiplier.DrawText = GameData.ScoreMultiplier.ToString();
			GUIAchievements.LabelCoins.DrawText = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
			GUIAchievements.LabelBestScore.DrawText = AVUtility.NumberWithCommas( GameData.BestScore );
			GUIAchievements.LabelMostCoins.DrawText = AVUtility.NumberWithCommas( GameData.CoinsMostCollectedOnRun );
			GUIAchievements.LabelFarthestDistance.DrawText = AVUtility.NumberWithCommas( GameData.DistanceMostRun );
			GUIAchievements.LabelTotalCoins.DrawText = AVUtility.NumberWithCommas( GameData.CoinsTotalCollected );
			GUIAchievements.LabelTotalDistance.DrawText = AVUtility.NumberWithCommas( GameData.DistanceTotalRun );
		}
	}

#endregion //update

#region drawing

	public void OnGUI()
	{
	}
	
	/// <summary>
	/// Draws the logo and the whole main-menu button tree from its root.
	/// </summary>
	void OnGUIMainMenu()
	{
		GUI.DrawTexture( m_LogoRect, m_Logo.Texture );
		m_GUIMainMenuPlayButton.OnDraw( m_ScreenRect );
	}
	
	/// <summary>
	/// Draws the statistics screen; each scroll arrow appears only while there is more content in
	/// its direction.
	/// </summary>
	void OnGUIStatistics()
	{
		GUI.DrawTexture( m_ScreenRect, m_FadeTexture );
		GUIAchievements.RectAchievements.OnDraw( m_ScreenRect );
		GUIAchievements.TextureControlTitle.OnDraw( m_ScreenRect );
		
		m_ControlBackButton.OnDraw( m_ScreenRect );
		
		if( !GUIAchievements.RectAchievements.IsScrollAtTop() )
		{
			GUI.DrawTexture( new Rect( m_ArrowXPos, m_UpArrowYPos + m_ArrowOffset, m_ArrowWidth, m_ArrowHeight ), UpArrow );
		}
		
		if( !GUIAchievements.RectAchievements.IsScrollAtBottom() )
		{
			GUI.DrawTexture( new Rect( m_ArrowXPos, m_DownArrowYPos + m_ArrowOffset, m_ArrowWidth, m_ArrowHeight ), DownArrow );
		}	
	}

	void OnGUIOptions()
	{
		GUI.DrawTexture( m_ScreenRect, m_FadeTexture );
		
		GUI.DrawTexture( OptionsTitleRect, OptionsHeaderTexture.Texture );
		
		if( OptionsSensitivityTexture.Texture != null )
		{
			GUI.DrawTexture( OptionsSensitivityRect, OptionsSensitivityTexture.Texture );
		}
		
		if( OptionsSensitivityTexture.Texture != null )
		{
			GUI.DrawTexture( OptionsSoundRect, OptionsSoundTexture.Texture );
		}
		
		if( OptionsSensitivityTexture.Texture != null )
		{
			GUI.DrawTexture( OptionsMusicRect, OptionsMusicTexture.Texture );
		}
		
		MinusA.OnDraw( m_ScreenRect );
		MinusB.OnDraw( m_ScreenRect );
		MinusC.OnDraw( m_ScreenRect );
		
		PlusA.OnDraw( m_ScreenRect );
		PlusB.OnDraw( m_ScreenRect );
		PlusC.OnDraw( m_ScreenRect );
		
		m_ControlBackButton.OnDraw( m_ScreenRect );
	}
	
	/// <summary>
	/// Draws the store's fixed parts: backdrop, title, coin count, Back and More Coins buttons, and
	/// scroll arrows as the list allows.
	/// </summary>
	void OnGUIStore()
	{
		GUI.DrawTexture( m_ScreenRect, m_FadeTexture );		
		GUI.DrawTexture( StoreTitleRect, StoreTextures.StoreTitleTexture.Texture );
		
		DrawCoins();
		
		m_ControlBackButton.OnDraw( m_ScreenRect );
		m_ControlMoreCoinsButton.OnDraw( m_ScreenRect );
		
		if( m_TouchScroll.CanShowUpArrow() )
		{
			GUI.DrawTexture( new Rect( m_ArrowXPos, m_UpArrowYPos + m_ArrowOffset, m_ArrowWidth, m_ArrowHeight ), UpArrow );
		}
		
		if( m_TouchScroll.CanShowDownArrow() )
		{
			GUI.DrawTexture( new Rect( m_ArrowXPos, m_DownArrowYPos + m_ArrowOffset, m_ArrowWidth, m_ArrowHeight ), DownArrow );
		}
	}
	
	/// <summary>
	/// Draws the coin-pack screen; drawing the first pack button draws the whole chain of packs.
	/// </summary>
	void OnGUIMoreCoins()
	{
		GUI.DrawTexture( m_ScreenRect, m_FadeTexture );		
		GUI.DrawTexture( MoreCoinsTitleRect, MoreCoinsTitleTexture );
		
		DrawCoins();
		
		GUIMoreCoins.ButtonCoinPurchaseA.OnDraw( m_ScreenRect );
		GUIMoreCoins.ButtonFacebookLike.OnDraw( m_ScreenRect );
		GUIMoreCoins.ButtonTwitterLike.OnDraw( m_ScreenRect );
		
		m_ControlBackButton.OnDraw( m_ScreenRect );
	}

	/// <summary>
	/// Immediate-mode HUD for a run: the pause button, start-of-run power-up buttons, score, coins,
	/// multiplier, slide-in panels, counters, tutorial cards and countdown.
	/// </summary>
	void OnGUIPlaying()
	{
		// The pause button works outside camera cutscenes and pauses only while a GamePlayer
		// exists and is not dead.
		if( !GameData.IsCameraInCutscene && GUI.Button( HUDPauseButtonRect, "", StylePauseButton ) )
		{
			GamePlayer gp = FindObjectOfType( typeof( GamePlayer ) ) as GamePlayer;
			
			if ( gp != null && gp.IsDead == false )
			{
				GameData.GameState = GameState.Pause;
				Time.timeScale = 0.0f;
				
				GUIPause.LabelScoreText.DrawText = AVUtility.NumberWithCommas( (int) GameData.ScoreThisRun );
				GUIPause.LabelDistanceText.DrawText = AVUtility.NumberWithCommas( GameData.DistanceThisRun );
				GUIPause.LabelCoinsText.DrawText = AVUtility.NumberWithCommas( GameData.CoinsCollectedOnRun );
				GUIPause.LabelMultiplierText.DrawText = ( GameData.ScoreMultiplier + GameData.ScoreCoinMultiplier ).ToString();			
			}
		}
		
		// Power-up buttons are offered only in the first 20 m of a run and never during the
		// tutorial.
		if (GameData.DistanceThisRun < 20 && !GameData.IsInTutorial)
		{
			// show powerups!
			if( GameData.IsSuperResurrectionActive == false && GameData.IsResurrectionActive == false )
			{
				// Super Resurrection is hidden while any resurrection is active, so it cannot be
				// stacked.
				if ( GameData.SuperResurrectionQuantity > 0 )
				{
					if( GUI.Button( HUDTextures.RectSuperResurrection, "", HUDTextures.ButtonSuperResurrection ) )
					{
						GamePlayer gp = FindObjectOfType( typeof( GamePlayer ) ) as GamePlayer;
						if ( gp != null )
						{
							gp.ActivateSuperResurrection();
						}
					}
				}
			}
			
			if (!GameData.IsBoosting && !GameData.IsSuperBoosting ) {
				if ( GameData.BoostQuantity > 0 || PlayerData.PermaBoost == 1 )
				{
					if( GUI.Button( HUDTextures.RectBoost, "", HUDTextures.ButtonBoost ) )
					{
						// A permanent Boost does not use up a count; otherwise one is spent per
						// press.
						if (PlayerData.PermaBoost == 0) {GameData.BoostQuantity--;}
						
						GameData.IsBoosting = true;
						GamePlayer gp = FindObjectOfType( typeof( GamePlayer ) ) as GamePlayer;
						if ( gp != null )
						{
							gp.SetPlayerAsPowered();
						}
						
						// Starting a boost clears every power-up pickup on the track: each mesh
						// goes back to the pool and the cell's reference is cleared.
						foreach( stCell curCell in templeRunobject.m_cells )
						{
							if( curCell.PowerUp != null )
							{
								PoolingManager.Recycle( curCell.PowerUp.mesh );
								curCell.PowerUp = null;
							}
						}
					}
				}
			}
			
			if (!GameData.IsBoosting && !GameData.IsSuperBoosting ) {
				if ( GameData.SuperBoostQuantity > 0 || PlayerData.PermaSuperBoost == 1 ) 
				{
					if( GUI.Button( HUDTextures.RectSuperBoost, "", HUDTextures.ButtonSuperBoost ) )
					{
						if (PlayerData.PermaSuperBoost == 0) {GameData.SuperBoostQuantity--;}

						GameData.IsSuperBoosting = true;
						GamePlayer gp = FindObjectOfType( typeof( GamePlayer ) ) as GamePlayer;
						if ( gp != null )
						{
							gp.SetPlayerAsPowered();
						}
						
						foreach( stCell curCell in templeRunobject.m_cells )
						{
							if( curCell.PowerUp != null )
							{
								PoolingManager.Recycle( curCell.PowerUp.mesh );
								curCell.PowerUp = null;
							}
						}
					}
				}
			}
		}
		
		GUI.Label( HUDScoreRect, score, StyleScoreRect );
		GUI.Label( HUDCoinsRect, GameData.CoinHUDString, StyleGameText );
		
		GUI.DrawTexture( HUDMultiplierFillRect, HUDTextures.HUDMultiplierFill );
		GUI.DrawTexture( HUDMultiplierRect, HUDTextures.HUDMultiplierTexture );
		
		// Switching the skin here affects every GUI call that follows in this OnGUI pass.
		GUI.skin = SkinOptions;
		
		GUI.Label( HUDMultiplierTextRect, ( GameData.ScoreMultiplier + GameData.ScoreCoinMultiplier ).ToString() + "x", StyleGameOverUpgradesAvailable );
		
		if( GameData.MultiplierGlowTime > 0 )
		{
			GUI.DrawTexture( HUDMultiplierGlowRect, HUDTextures.HUDMultiplierGlow );
		}
		
		// The panels are drawn only once they are at least half slid in; UpdateHUD moves them
		// between −300 and 0.
		if( ChavBashRectOffset > -150 )
		{
			m_GUIChavsBashedControl.OnDraw( m_ScreenRect );
		}
		
		if( DistanceRectDisplayOffset > -150 )
		{
			m_GUIDistanceControl.OnDraw( m_ScreenRect );
		}
		
		if( GameData.DoubleJumpQuantity > 0 )
		{
			m_GUIDoubleJumpsRemaining.OnDraw( m_ScreenRect );
		}

		// The resurrection counter is shown only while one is owned, off cooldown and none is
		// active.
		if( GameData.ResurrectionQuantity > 0
		    && GameData.ResurrectionCooldownLeft <= 0.0f
		    && GameData.IsResurrectionActive == false
		    && GameData.IsSuperResurrectionActive == false
		)
		{
			m_GUIResurrectionsRemaining.OnDraw( m_ScreenRect );
		}

		if( GameData.IsInTutorial )
		{
			GUITutorial.ControlChavBashTexture.OnDraw( m_ScreenRect );
			GUITutorial.ControlUpArrow.OnDraw( m_ScreenRect );
			GUITutorial.ControlDownArrow.OnDraw( m_ScreenRect );
			GUITutorial.ControlLeftArrow.OnDraw( m_ScreenRect );
			GUITutorial.ControlRightArrow.OnDraw( m_ScreenRect );
		}

		// The countdown label exists after the first resume; its Active flag decides whether it
		// shows.
		if (m_CountdownTimerControl != null)
		{
			m_CountdownTimerControl.OnDraw( m_ScreenRect );
		}
	}

	void OnGUIPause()
	{
		GUI.DrawTexture( m_ScreenRect, m_FadeTexture );
		GUI.DrawTexture( PauseTitleRect, PauseTitleTexture );
		GUIPause.ControlBackPanel.OnDraw( m_ScreenRect );
	}
	
	void OnGUIDeath()
	{
		GUIGameover.ControlBackPanel.OnDraw( m_ScreenRect );
		GUIGameover.ButtonStore.OnDraw (m_ScreenRect);
		
		if( GameData.HitHighscore )
		{
			GUI.DrawTexture( GUIGameover.RectHighScoreStar, GUIGameover.TextureHighScoreStar );
			GUI.DrawTexture( GUIGameover.RectHighScoreText, GUIGameover.TextureHighScoreText );
		}
	}
	
	/// <summary>
	/// Helpers that draw a button at a y position given in reference units, scaled by the height
	/// multiplier; they return true on the frame it is clicked.
	/// </summary>
	bool DrawButton( float yPos, string text )
	{
		return GUI.Button( new Rect( m_ButtonXPos, yPos * DrawingSettings.HeightMultiplier, m_ButtonWidth, m_ButtonHeight ), text );
	}
	
	bool ButtonPressed( float height, GUIStyle buttonStyle)
	{
		return GUI.Button( new Rect( m_ButtonXPos, height * DrawingSettings.HeightMultiplier, m_ButtonWidth, m_ButtonHeight ), "", buttonStyle);
	}
	
	bool SmallButtonPressed( float height, GUIStyle buttonStyle)
	{
		return GUI.Button( new Rect( Screen.width / 2 - 81 * DrawingSettings.WidthMultiplier, height * DrawingSettings.HeightMultiplier, 162 * DrawingSettings.WidthMultiplier, 79 * DrawingSettings.WidthMultiplier), "", buttonStyle);
	}
	
	/// <summary>
	/// A fixed back button at the bottom-left, 824 reference units down.
	/// </summary>
	bool BackButtonPressed()
	{
		if( GUI.Button( new Rect( 21 * DrawingSettings.WidthMultiplier, 824 * DrawingSettings.HeightMultiplier, 140 * DrawingSettings.WidthMultiplier, 122 * DrawingSettings.WidthMultiplier), "", StyleBackButton) )
		{
			return true;
		}
		
		return false;
	}
	
	void DrawCenteredText( float height, string text )
	{
		GUI.Label( new Rect( 0, height * DrawingSettings.HeightMultiplier, Screen.width, Screen.height ), text, StyleMenuText );
	}
	
	void DrawCoins()
	{
		GUI.DrawTexture( CoinCountImageRect, CoinCountTexture );
		GUI.Label( CoinCountTextRect, m_CoinCountString, StyleCoinsText );
	}
	
	/// <summary>
	/// Rebuilds the coin string and then the rects, because the text width moves the centred group.
	/// </summary>
	public void UpdateCoins()
	{
		m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		ConstructCoinCountTextures();
	}
	
	/// <summary>
	/// Converts screen fractions to pixels; for example, (0.5, 0.25, 0.1, 0.1) on a 1280×720 screen
	/// gives (640, 180, 128, 72).
	/// </summary>
	public static Rect screenRect( float tx, float ty, float tw, float th )
	{
		float xPos = tx * Screen.width;
		float yPos = ty * Screen.height;
		float xSize = tw * Screen.width;
		float ySize = th * Screen.height;
		return new Rect( xPos, yPos, xSize, ySize );
	}
	
	/// <summary>
	/// Returns to the main menu, staggers its buttons in, and shows the banner advert.
	/// </summary>
	void OpenMenu()
	{
		GameData.GameState = GameState.MainMenu;
		StartCoroutine( AnimateMainMenuButtons() );
		AVAdwhirlManager.Instance.ShowAdvertAtBase();
	}
	
	/// <summary>
	/// Builds the statistics screen on first use. It copies persisted totals into GameData before
	/// UpdateAchievements, so the labels show the saved values.
	/// </summary>
	void OpenStatistics()
	{
		if( GUIAchievements.TextureControlTitle == null )
		{
			ConstructAchievements();
		}
		
		m_Logo.Unload();
		GameData.GameState = GameState.MenuStatistics;
		
		GameData.CoinsToSpend = PlayerData.Coins;
		GameData.CoinsTotalCollected = PlayerData.TotalCoins;
		GameData.CoinsMostCollectedOnRun = PlayerData.MostCoins;
		GameData.DistanceMostRun = PlayerData.FurthestDistance;
		GameData.DistanceTotalRun = PlayerData.TotalDistance;
		
		UpdateAchievements();
		
		m_ControlBackButton.Active = true;
		
		AVAdwhirlManager.Instance.HideAdvert();
	}
	
	/// <summary>
	/// Builds the options screen on first use, then loads the saved settings into the sliders and
	/// GameData.
	/// </summary>
	void OpenOptions()
	{
		if( m_SensitivitySlider == null)
		{
			ConstructOptions();
		}
		
		m_Logo.Unload();
		
		m_SensitivitySlider.sliderPos = GameData.OptionSensitivity = PlayerData.Sensitivity;
		m_MusicSlider.sliderPos = GameData.OptionMusicVolume = PlayerData.Music;
		m_SoundSlider.sliderPos = GameData.OptionSoundVolume = PlayerData.Sound;
		
		GameData.GameState = GameState.MenuOptions;
		
		m_ControlBackButton.Active = true;
		
		AVAdwhirlManager.Instance.HideAdvert();
	}
	
	/// <summary>
	/// Builds the store on first use. It refreshes every GameData level and quantity from
	/// PlayerData, then the quantity rows, skin buttons and coin display, so nothing left over from
	/// a run is shown.
	/// </summary>
	void OpenStore()
	{
		m_Logo.Unload();
		if( StoreTextures.Constructed == false )
		{
			ConstructStore();
		}
		// storeTimer is set to 1 whenever the store opens.
		storeTimer = 1.0f;
		m_TouchScroll.gameObject.active = true;
		
		GameData.TimeSlowlevel = PlayerData.TimeSlow;
		GameData.SprintLevel = PlayerData.Sprint;
		GameData.InvincibilityLevel = PlayerData.Invincibility;
		GameData.CoinMultiplierLevel = PlayerData.CoinMultiplier;
		GameData.MagnetLevel = PlayerData.Magnet;
		GameData.TripleValueLevel = PlayerData.TripleValue;
		GameData.DoubleJumpQuantity = PlayerData.DoubleJump;
		GameData.ResurrectionQuantity = PlayerData.Resurrection;
		GameData.BoostQuantity = PlayerData.Boost;
		GameData.SuperBoostQuantity = PlayerData.SuperBoost;
		GameData.CoinsToSpend = PlayerData.Coins;

		GameData.GameState = GameState.MenuStore;
		
		StoreButtonDoubleJump.Level = PlayerData.DoubleJump;
		StoreButtonResurrection.Level = PlayerData.Resurrection;
		StoreButtonBoost.Level = PlayerData.Boost;
		StoreButtonSuperBoost.Level = PlayerData.SuperBoost;
		StoreButtonSuperResurrection.Level = PlayerData.SuperResurrection;
		
		UpdateButtonText();
		ConstructCoinCountTextures();
		
		UpdateSkins();
		
		StartCoroutine( AnimateStoreButtons() );
		AVAdwhirlManager.Instance.HideAdvert();
	}
	
	/// <summary>
	/// Builds the coin-pack screen on first use, recentres the coin display and shows the social
	/// buttons.
	/// </summary>
	void OpenMoreCoins()
	{
		m_Logo.Unload();
		if( GUIMoreCoins.ButtonCoinPurchaseA == null )
		{
			ConstructMoreCoinsTextures();
		}
		
		ConstructCoinCountTextures();
		GameData.GameState = GameState.MenuMoreCoins;
		
		StartCoroutine( AnimateMoreCoinsButtons() );
		AVAdwhirlManager.Instance.HideAdvert();
	}
	
	/// <summary>
	/// Restores normal time and the playing state; OnResumePressed follows this with the countdown.
	/// </summary>
	void ResumeGame()
	{
		Time.timeScale = 1;
		GameData.GameState = GameState.Playing;
	}
	
	void UpdateButtonText()
	{
		
	}

	/// <summary>
	/// Forwards to the message overload with the default Facebook prompt.
	/// </summary>
	public void OpenDeathPopup()
	{
		OpenDeathPopup( "Submit your score to Facebook!" );
	}

	public void OpenDeathPopup( string message )
	{
	}

	void PostToFacebook()
	{
	}

	/// <summary>
	/// Posts this run's score at most once; OnPlayPressed and OnRunAgainPressed clear the flag.
	/// </summary>
	void PostScoreToFacebook()
	{
		if( m_SentFacebookScore == false )
		{
			AVFacebookUnity.Instance.PostScore( (int) GameData.ScoreThisRun );
			m_SentFacebookScore=true;
		}
	}
	
	/// <summary>
	/// Sets up the game-over screen: advert, rating or house-ad prompt, social button variants,
	/// character backdrop and carousel.
	/// </summary>
	public void OpenDeathMenu()
	{
		AVAdwhirlManager.Instance.ShowAdvertAtBase();

		AVHouseAdManager.Manager.GetXMLFromServer(false);
		// Stops any tutorial arrows still waiting, so they cannot appear over the death screen.
		cancelArrows = true;
		
		// Plays are counted only when PlayerData.Tutorial is 0. From the third play on, it asks
		// for a rating until the player has rated, and shows the death-screen house ad after that.
		if( PlayerData.Tutorial == 0)
		{
		
			PlayerData.NumTimesPlayed += 1;
			
			if (PlayerData.NumTimesPlayed >= 3)
			{
				if(!AVRatingsManager.Manager.HasRated())
				{
					AVRatingsManager.Manager.AskToRate();
				}else
				{
					AVHouseAdManager.Manager.DisplayAdFromSlot("DeathScreenPopup");
				}
			}
		}
		
		// Activates the whole tree so every child is enabled again, then sets the panel's own
		// Active flag back to false.
		GUIGameover.ControlBackPanel.SetActiveRecursively( true );
		GUIGameover.ControlBackPanel.Active = false;
		
		GUIGameover.ButtonStore.SetActiveRecursively( true );
		
		if( PlayerData.FacebookLiked == 1 )
		{
			GUIGameover.ControlFacebookNormal.Active = true;
			GUIGameover.ControlFacebookCoins.Active = false;
		}
		else
		{
			GUIGameover.ControlFacebookNormal.Active = false;
			GUIGameover.ControlFacebookCoins.Active = true;
		}
		
		if( PlayerData.TwitterLiked == 1 )
		{
			GUIGameover.ControlTwitterCoins.Active = false;
			GUIGameover.ControlTwitterNormal.Active = true;
		}
		else
		{
			GUIGameover.ControlTwitterCoins.Active = true;
			GUIGameover.ControlTwitterNormal.Active = false;
		}
		
		if( LensFlareObj != null ){LensFlareObj.SetActiveRecursively( false );}
		
		Characters.Back.SetActiveRecursively( true );
		
		ShowCurrentSkinInCharacterSelect();
		
		// Each death screen allows one Facebook post and one tweet.
		GameData.HasPostedToFacebook = false;
		GameData.HasPostedToTwitter = false;
	}
	#region buttonpress
	
	/// <summary>
	/// Ends the run and goes to the coin-pack screen.
	/// </summary>
	void OnFreeCoinsPressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		templeRunobject.EndGame();
		OpenMoreCoins();
		AudioManager.PlayAmbientStreet();
		AudioManager.PlayMenuForward();
	}

	/// <summary>
	/// This handler and most below follow one pattern: refresh house-ad data, then do nothing while
	/// a fullscreen house ad covers the screen.
	/// </summary>
	void OnGameCenterPressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		AVGameCenterUnity.ShowLeaderboards();
	}

	void OnGameCenterAchievementsPressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);
	
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		AVGameCenterUnity.ShowAchievements();

	}

	/// <summary>
	/// If the player has not liked the page yet, the button leads to the coin-pack screen instead.
	/// Otherwise it posts the run's score once per death screen.
	/// </summary>
	void OnFacebookPressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		if( GameData.HasPostedToFacebook == false )
		{
			if( PlayerData.FacebookLiked == 0 )
			{
				OnHomePressed();
				OnMoreCoinsPressed();
				return;
			}
			
			GameData.HasPostedToFacebook = true;
			
			StringBuilder fbMessage = new StringBuilder();
			fbMessage.Append( "I just got a massive score of " );
			fbMessage.Append( AVUtility.NumberWithCommas( (int) GameData.ScoreThisRun ) );
			fbMessage.Append( " on Angry Gran Run! Try and beat me by downloading Angry Gran Run!" );
			
			AVFacebookUnity.Instance.PostMessage( fbMessage.ToString() );
		}
	}

	void OnTwitterPressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		// The once-per-screen flag is set before the liked check, so the redirect also uses up
		// this screen's tweet.
		if( GameData.HasPostedToTwitter == false )
		{
			GameData.HasPostedToTwitter = true;
			if( PlayerData.TwitterLiked == 0 )
			{
				OnHomePressed();
				OnMoreCoinsPressed();
				return;
			}

			StringBuilder twitterMessage = new StringBuilder();
			twitterMessage.Append( "I just got a score of " );
			twitterMessage.Append( AVUtility.NumberWithCommas( (int) GameData.ScoreThisRun ) );
			twitterMessage.Append( " in Angry Gran Run! Try and beat me by getting it at http://bit.ly/OMoe8V #AngryGran" );
			
			AVTwitterUnity.Instance.PostMessage( twitterMessage.ToString() );
		}
	}
	
	/// <summary>
	/// Converts the carousel index back to store-order SkinSelected; for example, carousel 8
	/// becomes 5 and carousel 5 becomes 7. It is the inverse of the table in
	/// ShowCurrentSkinInCharacterSelect.
	/// </summary>
	void UpdateCharacterSkin()
	{
		if (m_CurrentSelectedSkin == 5) { PlayerData.SkinSelected = 7; return; }
		if (m_CurrentSelectedSkin == 6) { PlayerData.SkinSelected = 8; return; }
		if (m_CurrentSelectedSkin == 7) { PlayerData.SkinSelected = 9; return; }
		if (m_CurrentSelectedSkin == 8) { PlayerData.SkinSelected = 5; return; }
		if (m_CurrentSelectedSkin == 9) { PlayerData.SkinSelected = 6; return; }
		PlayerData.SkinSelected = m_CurrentSelectedSkin;
	}

	/// <summary>
	/// Starts a new run from the death screen. Achievements are refreshed first so the score
	/// multiplier is current, and the carousel choice is saved before RunAgain so the new run uses
	/// that skin.
	/// </summary>
	void OnRunAgainPressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);

		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		UpdateAchievements();
		
		UpdateCharacterSkin();
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.CheckForCompletedPurchases();
		}
		AVAdwhirlManager.Instance.HideAdvert();
		
		m_TutorialDisplayTime = 0.0f;
		m_TutorialChavBashShown = false;
		m_TutorialJumpShown = false;
		m_TutorialSlideShown = false;
		m_TutorialCornersShown = false;
		m_TutorialLeanShown = false;
		m_TutorialMultiplierShown = false;
		cancelArrows = false;
		
		templeRunobject.RunAgain();
		m_SentFacebookScore = false;
		AudioManager.PlayMenuForward();
		Characters.Deactivate();
		Characters.Back.SetActiveRecursively( false );
		if( LensFlareObj != null ){LensFlareObj.SetActiveRecursively( true );}
	}
	
	/// <summary>
	/// Goes to the store scrolled to the locked skin on the carousel; it does nothing for the
	/// default skin or any skin already unlocked.
	/// </summary>
	void OnUnlockCostumePressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);

		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		switch(m_CurrentSelectedSkin)
		{
			case 0:
				return;
			case 1:
				if (PlayerData.SkinBUnlocked == 1) {
					return;
				}
				break;
			case 2:
				if (PlayerData.SkinCUnlocked == 1) {
					return;
				}
				break;
			case 3:
				if (PlayerData.SkinDUnlocked == 1) {
					return;
				}
				break;
			case 4:
				if (PlayerData.SkinEUnlocked == 1) {
					return;
				}
				break;
			case 5:
				if (PlayerData.SkinHUnlocked == 1) {
					return;
				}
				break;
			case 6:
				if (PlayerData.SkinGirlUnlocked == 1) {
					return;
				}
				break;
			case 7:
				if (PlayerData.SkinNinjaUnlocked == 1) {
					return;
				}
				break;
			case 8:
				if (PlayerData.SkinFUnlocked == 1) {
					return;
				}
				break;
			case 9:
				if (PlayerData.SkinGUnlocked == 1) {
					return;
				}
				break;
		}
		
		// Scroll offsets follow the row order set in ConstructStore. Carousel skins 1–4 have their
		// own rows, and 5–9 share one offset further down the list.
		m_TouchScroll.scrollPosition = new Vector2( 0, 2506 * DrawingSettings.HeightMultiplier );
		if (m_CurrentSelectedSkin==4) { m_TouchScroll.scrollPosition = new Vector2( 0, 2172 * DrawingSettings.HeightMultiplier ); }
		if (m_CurrentSelectedSkin==3) { m_TouchScroll.scrollPosition = new Vector2( 0, 2024 * DrawingSettings.HeightMultiplier ); }
		if (m_CurrentSelectedSkin==2) { m_TouchScroll.scrollPosition = new Vector2( 0, 1884 * DrawingSettings.HeightMultiplier ); }
		if (m_CurrentSelectedSkin==1) { m_TouchScroll.scrollPosition = new Vector2( 0, 1738 * DrawingSettings.HeightMultiplier ); }
		
		OnStorePressed();
	}

	/// <summary>
	/// Leaves the death screen for the store: ends the run, hides the carousel and opens the store.
	/// </summary>
	void OnStorePressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.CheckForCompletedPurchases();
		}
		AVAdwhirlManager.Instance.HideAdvert();
		templeRunobject.EndGame();
		AudioManager.PlayAmbientStreet();
		AudioManager.PlayMenuForward();
		Characters.Deactivate();
		Characters.Back.SetActiveRecursively( false );
		if( LensFlareObj != null ){LensFlareObj.SetActiveRecursively( true );}
		OpenStore();
	}

	void OnMenuStorePressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.CheckForCompletedPurchases();
		}
		
		OpenStore();
		Characters.Deactivate();
		AudioManager.PlayMenuForward();
		Characters.Back.SetActiveRecursively( false );
		AVAdwhirlManager.Instance.HideAdvert();
	}

	/// <summary>
	/// Ends any run and returns to the main menu with its ambient sound.
	/// </summary>
	void OnHomePressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		AVAdwhirlManager.Instance.HideAdvert();
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.CheckForCompletedPurchases();
		}
		templeRunobject.EndGame();
		OpenMenu();
		AudioManager.PlayAmbientStreet();
		AudioManager.PlayMenuBack();
		Characters.Deactivate();
		Characters.Back.SetActiveRecursively( false );
		if( LensFlareObj != null ){LensFlareObj.SetActiveRecursively( true );}
	}

	/// <summary>
	/// Quits a paused run. OpenMenu runs before the fullscreen-ad check, so the menu state is set
	/// even when the rest is skipped. The player is then killed with the reason "menu" and the run
	/// is ended.
	/// </summary>
	void OnQuitToMenu()
	{
		AVAdwhirlManager.Instance.HideAdvert();
		
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		OpenMenu();
		
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.CheckForCompletedPurchases();
		}
		

		
		GamePlayer gp = FindObjectOfType( typeof( GamePlayer ) ) as GamePlayer;
		
		if ( gp != null )
		{
			gp.KillPlayer( "menu" );
		}
		
		GameData.GameState = GameState.MainMenu;
		
		templeRunobject.EndGame();
		AudioManager.PlayAmbientStreet();
		AudioManager.PlayMenuBack();
		Characters.Deactivate();
		Characters.Back.SetActiveRecursively( false );
		if( LensFlareObj != null ){LensFlareObj.SetActiveRecursively( true );}
	}

	/// <summary>
	/// ResumeGame sets Playing first; the countdown then keeps GameData.IsPaused true for three
	/// seconds.
	/// </summary>
	void OnResumePressed()
	{
		ResumeGame();
		
		PlayCountdownTimer();
	}

	/// <summary>
	/// Starts a fresh run from the main menu: unloads menu textures, resets every tutorial flag and
	/// starts the game.
	/// </summary>
	void OnPlayPressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		AVAdwhirlManager.Instance.HideAdvert();
		
		cancelArrows = false;

		UpdateAchievements();
		
		UnloadUnneededMenuResources();
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.CheckForCompletedPurchases();
		}
		
		m_TutorialDisplayTime = 0.0f;
		m_TutorialChavBashShown = false;
		m_TutorialJumpShown = false;
		m_TutorialSlideShown = false;
		m_TutorialCornersShown = false;
		m_TutorialLeanShown = false;
		m_TutorialMultiplierShown = false;

		templeRunobject.StartNewGame();
		GameData.MovingBackBarDown = false;
		m_SentFacebookScore = false;
		AudioManager.Manager.PlaySound( AudioManager.Manager.MenuBongoTry );
		Characters.Deactivate();
		Characters.Back.SetActiveRecursively( false );
		if( LensFlareObj != null ){LensFlareObj.SetActiveRecursively( true );}
	}


	/// <summary>
	/// Remembers whether the store was open, so Back returns there, then hides the store list and
	/// opens the coin packs.
	/// </summary>
	void OnMoreCoinsPressed()
	{
		AVAdwhirlManager.Instance.HideAdvert();
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.CheckForCompletedPurchases();
		}
		
		if( GameData.GameState == GameState.MenuStore )
		{
			m_WasInStore = true;
		}
		
		OpenMoreCoins();
		AudioManager.PlayMenuForward();
		m_TouchScroll.gameObject.active = false;
	}

	void OnAchievementsPressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		AVAdwhirlManager.Instance.HideAdvert();
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.CheckForCompletedPurchases();
		}
		
		OpenStatistics();
		AudioManager.PlayMenuForward();
		CheckForAchievements();
	}

	void OnSettingsPressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.CheckForCompletedPurchases();
		}
		OpenOptions();
		AVAdwhirlManager.Instance.HideAdvert();
		AudioManager.PlayMenuForward();
	}

	/// <summary>
	/// Closes the current screen. Options saves the slider values to PlayerData and GameData and
	/// applies the music volume. Each screen unloads its textures. The coin-pack screen reached
	/// from the store goes back to the store instead of the main menu.
	/// </summary>
	void OnBackPressed()
	{
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.CheckForCompletedPurchases();
		}
		AVAdwhirlManager.Instance.HideAdvert();
		
		switch ( GameData.GameState ) 
		{
			case GameState.MenuOptions:

				PlayerData.Sensitivity = m_SensitivitySlider.sliderPos;
				PlayerData.Music = m_MusicSlider.sliderPos;
				PlayerData.Sound = m_SoundSlider.sliderPos;
				
				GameData.OptionSensitivity = PlayerData.Sensitivity;
				GameData.OptionMusicVolume = PlayerData.Music;
				GameData.OptionSoundVolume = PlayerData.Sound;
				
				m_MusicSource.volume = GameData.OptionMusicVolume;
				
				UnloadOptions();
				break;
				
			case GameState.MenuStatistics:
				UnloadAchievements();
				break;
			case GameState.MenuStore:
				UnloadStore();
				break;
			case GameState.MenuMoreCoins:
				if( m_WasInStore )
				{
					m_WasInStore = false;
					AudioManager.PlayMenuBack();
					m_TouchScroll.gameObject.active = false;
					Characters.Deactivate();
					Characters.Back.SetActiveRecursively( false );
					OnStorePressed();
					return;
				}
				break;
			default: break;
		}
		OpenMenu();
		AudioManager.PlayMenuBack();
		m_TouchScroll.gameObject.active = false;
		Characters.Deactivate();
		Characters.Back.SetActiveRecursively( false );
	}

	void OnMoreGamesPressed()
	{
		Application.OpenURL( "http://www.games-portal.example/action-adventure-games.html?utm_source=brandedgames&utm_medium=angrygranrun");
	}

	void OnAndroidPressed()
	{
		Application.OpenURL( "https://play.google.com/store/apps/details?id=com.torriro.angrygranrun");
	}

	void OnIOSPressed()
	{
		Application.OpenURL( "https://itunes.apple.com/us/app/angry-gran-run/id563544551?ls=1&mt=8");
	}
	#endregion //buttonpress

	/// <summary>
	/// Frees every menu-only texture before a run starts.
	/// </summary>
	void UnloadUnneededMenuResources()
	{
		m_Logo.Unload();
		UnloadAchievements();
		UnloadOptions();
		UnloadStore();
	}

	void UnloadStore()
	{
		StoreTextures.UpgradeTextButtonTexture.Unload();
		StoreTextures.UpgradeMoneyIconTexture.Unload();
		StoreTextures.FullyUpgradedTexture.Unload();
		StoreTextures.BuyTextButtonTexture.Unload();
		StoreTextures.QuantityTexture.Unload();
		StoreTextures.StoreEquipTexture.Unload();
		StoreTextures.StoreEquippedTexture.Unload();
		StoreTextures.StoreGoToPackTexture.Unload();
	}
	
	void UnloadAchievements()
	{
		GUIAchievements.TextureAchievementOff.Unload();
		GUIAchievements.TextureAchievementOn.Unload();
		GUIAchievements.TextureBestScore.Unload();
		GUIAchievements.TextureCoins.Unload();
		GUIAchievements.TextureDivider.Unload();
		GUIAchievements.TextureFarthestDistance.Unload();
		GUIAchievements.TextureMostCoins.Unload();
		GUIAchievements.TextureMultiplier.Unload();
		GUIAchievements.TextureTitle.Unload();
		GUIAchievements.TextureTotalCoins.Unload();
		GUIAchievements.TextureTotalDistance.Unload();
	}

	void UnloadOptions()
	{
		m_SliderTexture.Unload();
		m_SliderThumbTexture.Unload();
		OptionsHeaderTexture.Unload();
		OptionsSensitivityTexture.Unload();
		OptionsMusicTexture.Unload();
		OptionsSoundTexture.Unload();
		OptionsPlus.Unload();
		OptionsMinus.Unload();
	}

	#region In App Purchases

	/// <summary>
	/// Each press handler re-binds its pack's OnBought callback, then requests the purchase if the
	/// in-app service exists.
	/// </summary>
	protected void OnCoinAPurchasePressed()
	{
		AVInAppUnity.BronzePurchase.OnBought = OnCoinAPurchaseBought;
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.RequestPurchase( AVInAppUnity.BronzePurchase );
		}
	}
	
	protected void OnCoinBPurchasePressed()
	{
		AVInAppUnity.SilverPurchase.OnBought = OnCoinBPurchaseBought;
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.RequestPurchase( AVInAppUnity.SilverPurchase );
		}
	}
	
	protected void OnCoinCPurchasePressed()
	{
		AVInAppUnity.GoldPurchase.OnBought = OnCoinCPurchaseBought;
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.RequestPurchase( AVInAppUnity.GoldPurchase );
		}
	}
	
	protected void OnCoinDPurchasePressed()
	{
		AVInAppUnity.DiamondPurchase.OnBought = OnCoinDPurchaseBought;
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.RequestPurchase( AVInAppUnity.DiamondPurchase );
		}
	}

	
	protected void OnCoinEPurchasePressed()
	{
		AVInAppUnity.GoldLargePurchase.OnBought = OnCoinEPurchaseBought;
		
		if( AVInAppUnity.Instance != null )
		{
			AVInAppUnity.Instance.RequestPurchase( AVInAppUnity.GoldLargePurchase );
		}
	}
	
	/// <summary>
	/// Credits the pack to both the saved and working balances, recentres the coin display, and
	/// plays the upgrade sound.
	/// </summary>
	protected void OnCoinAPurchaseBought()
	{
		PlayerData.Coins += 4999;
		GameData.CoinsToSpend += 4999;
		ConstructCoinCountTextures();
		AudioManager.PlayShopUpgrade();
		m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
	}
	
	protected void OnCoinBPurchaseBought()
	{
		PlayerData.Coins += 50000;
		GameData.CoinsToSpend += 50000;
		ConstructCoinCountTextures();
		AudioManager.PlayShopUpgrade();
		m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
	}
	
	
	protected void OnCoinCPurchaseBought()
	{
		PlayerData.Coins += 300000;
		GameData.CoinsToSpend += 300000;
		ConstructCoinCountTextures();
		AudioManager.PlayShopUpgrade();
		m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
	}
	
	/// <summary>
	/// Resource pack: 150,000 coins, skins F and G unlocked, two of each consumable, and skin 6
	/// (Penguin) equipped. The PlayerPrefs flag set at the end makes any later report of this
	/// purchase return before granting anything.
	/// </summary>
	protected void OnCoinDPurchaseBought()
	{
		if (PlayerPrefs.GetInt("somegreatkey", 0) == 1) {
			return;
		}

		PlayerData.Coins += 150000;
		GameData.CoinsToSpend += 150000;
		ConstructCoinCountTextures();
		
		PlayerData.SkinFUnlocked = 1;
		PlayerData.SkinGUnlocked = 1;
		UpdateSkins();
		
		PlayerData.DoubleJump += 2;
		PlayerData.Resurrection += 2;
		PlayerData.Boost += 2;
		PlayerData.SuperBoost += 2;

		PlayerData.SkinSelected = 6;
		UpdateSkins();

		AVAndroidInterface.showConfirmBox("Resource Pack", "Now that you've bought the resource pack, you're now equipped with the penguin outfit! To equip more costumes, go to the store screen!");


		PlayerPrefs.SetInt("somegreatkey", 1);
		
		AudioManager.PlayShopUpgrade();
		m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
	}
	
	protected void OnCoinEPurchaseBought()
	{
		PlayerData.Coins += 1000000;
		GameData.CoinsToSpend += 1000000;
		ConstructCoinCountTextures();
		AudioManager.PlayShopUpgrade();
		m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
	}
	
	/// <summary>
	/// Hides the like button and sends the like; UpdateCoinCount then copies PlayerData.Coins into
	/// the working balance and display.
	/// </summary>
	protected void OnFacebookLikePressed()
	{
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		GUIMoreCoins.ButtonFacebookLike.Active = false;
		AVFacebookUnity.Instance.Like();
		UpdateCoinCount();
	}
	
	/// <summary>
	/// Posts a tweet, marks Twitter as liked, grants 250 coins and hides the button.
	/// </summary>
	protected void OnTwitterLikePressed()
	{
		if (AVHouseAdManager.Manager.IsFullscreenAdShowing()==true) {
			return;
		}
		
		AVTwitterUnity.Instance.PostMessage("I'm playing Angry Gran Run on my phone! Get it at http://bit.ly/RBnqnX #AngryGran");
		PlayerData.TwitterLiked = 1;
		PlayerData.Coins += 250;
		GUIMoreCoins.ButtonTwitterLike.Active = false;
		UpdateCoinCount();
	}
	
	protected void OnRestorePressed()
	{
		AVInAppUnity.Instance.RestorePurchases();
	}
	
	/// <summary>
	/// Starts a check unless one is already inside its waiting interval.
	/// </summary>
	protected void CheckForPurchases()
	{
		if( m_WaitingOnPurchaseCheck == false )
		{
			StartCoroutine( CheckForPurchases( 1.0f ) );
		}
	}

	/// <summary>
	/// Runs one purchase check, then holds the flag for timeBetweenChecks seconds so repeated calls
	/// in that time start nothing.
	/// </summary>
	protected IEnumerator CheckForPurchases( float timeBetweenChecks )
	{
		if( m_WaitingOnPurchaseCheck == false )
		{
			m_WaitingOnPurchaseCheck = true;
			AVInAppUnity.Instance.CheckForCompletedPurchases();
			yield return new WaitForSeconds( timeBetweenChecks );
			m_WaitingOnPurchaseCheck = false;
		}
	}
	
	#endregion // In App Purchases
	
	/// <summary>
	/// Sends the player from the store to the coin packs; m_WasInStore makes Back return to the
	/// store.
	/// </summary>
	protected void NotEnoughCoins()
	{
		m_WasInStore = true;
		OpenMoreCoins();
		m_TouchScroll.gameObject.active = false;
	}

	/// <summary>
	/// Clears MovingBackBarDown and sets OpenMoreCoins as m_MenuSlideFunction.
	/// </summary>
	protected void OpenMoreCoinsFromMessageBox()
	{
		GameData.MovingBackBarDown = false;
		m_MenuSlideFunction = OpenMoreCoins;
	}
	
	protected void CancelMessageBoxFromStore()
	{
		m_TouchScroll.gameObject.active = true;
	}

	/// <summary>
	/// Buys the next Time Slow level when below 5 and the working balance covers its price. If the
	/// saved coins are short of that price, the saved level drops by one and a dialog is shown
	/// instead. In both cases the price is taken from the saved coins, clamped at 0, and copied
	/// back. For example, with 5000 coins, level 2 and a price of 3000, the level becomes 3 and
	/// 2000 coins remain. If the saved coins were 1000, the level becomes 1 and 0 coins remain.
	/// </summary>
	protected void OnBuyTimeSlow()
	{
		
		if (GameData.TimeSlowlevel<5) {
			if (GameData.CoinsToSpend >= PlayerData.TimeSlowPrices[GameData.TimeSlowlevel])
			{
				
				if (PlayerData.Coins < PlayerData.TimeSlowPrices[GameData.TimeSlowlevel]) {
					if (PlayerData.TimeSlow > 0) {
						PlayerData.TimeSlow--;
					}
					AVDialogBox.showConfirmBox( "Angry Gran Run is ANGRY", "Cheating is bad mmkay." );
				} else {
					PlayerData.TimeSlow++;
				}
				
				// The price is read with GameData.TimeSlowlevel, which still holds the old level
				// here, so the charge matches the level that was bought.
				PlayerData.Coins -= PlayerData.TimeSlowPrices[GameData.TimeSlowlevel];
				if (PlayerData.Coins<0) { PlayerData.Coins=0; }
				GameData.CoinsToSpend = PlayerData.Coins;
				
				GameData.TimeSlowlevel = PlayerData.TimeSlow;
				StoreButtonTimeSlow.Level = PlayerData.TimeSlow;
				
				// After a purchase the next price is read at the new level, which can be 5, so the
				// price table needs an entry at index 5.
				StoreButtonTimeSlow.MonetaryAmount = PlayerData.TimeSlowPrices[GameData.TimeSlowlevel];
				
				AudioManager.PlayShopUpgrade();
				m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
				CheckForAchievements();
			}
			else
			{
				NotEnoughCoins();
			}
		}
	}

	/// <summary>
	/// Same flow as OnBuyTimeSlow for the Sprint level.
	/// </summary>
	protected void OnBuySprint()
	{
		if (GameData.SprintLevel<5) {
			if (GameData.CoinsToSpend >= PlayerData.SprintPrices[GameData.SprintLevel])
			{
				
				if (PlayerData.Coins < PlayerData.SprintPrices[GameData.SprintLevel]) {
					if (PlayerData.Sprint > 0) {
						PlayerData.Sprint--;
					}
					AVDialogBox.showConfirmBox( "Angry Gran Run is ANGRY", "Cheating is bad mmkay." );
				} else {
					PlayerData.Sprint++;
				}
				
				PlayerData.Coins -= PlayerData.SprintPrices[GameData.SprintLevel];
				if (PlayerData.Coins<0) { PlayerData.Coins=0; }
				GameData.CoinsToSpend = PlayerData.Coins;
				GameData.SprintLevel = PlayerData.Sprint;
				StoreButtonSprint.Level = PlayerData.Sprint;
				StoreButtonSprint.MonetaryAmount = PlayerData.SprintPrices[GameData.SprintLevel];
				AudioManager.PlayShopUpgrade();
				m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
				CheckForAchievements();
			}
			else
			{
				NotEnoughCoins();
			}
		}
	}

	protected void UpdateCoinCount()
	{
		GameData.CoinsToSpend = PlayerData.Coins;
		m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
	}
	
	/// <summary>
	/// Same flow as OnBuyTimeSlow for the Invincibility level.
	/// </summary>
	protected void OnBuyInvincibility()
	{
		if (GameData.InvincibilityLevel < 5)
		{
			if (GameData.CoinsToSpend >= PlayerData.InvincibilityPrices[GameData.InvincibilityLevel])
			{
				if (PlayerData.Coins < PlayerData.InvincibilityPrices[GameData.InvincibilityLevel]) {
					if (PlayerData.Invincibility > 0) {
						PlayerData.Invincibility--;
					}
					AVDialogBox.showConfirmBox( "Angry Gran Run is ANGRY", "Cheating is bad mmkay." );
				} else {
					PlayerData.Invincibility++;
				}
				
				PlayerData.Coins -= PlayerData.InvincibilityPrices[GameData.InvincibilityLevel];
				
				if (PlayerData.Coins < 0)
				{
					PlayerData.Coins = 0;
				}
				
				GameData.CoinsToSpend = PlayerData.Coins;
				GameData.InvincibilityLevel = PlayerData.Invincibility;
				StoreButtonInvincibility.Level = PlayerData.Invincibility;
				StoreButtonInvincibility.MonetaryAmount = PlayerData.InvincibilityPrices[GameData.InvincibilityLevel];
				AudioManager.PlayShopUpgrade();
				m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
				CheckForAchievements();
			}
			else
			{
				NotEnoughCoins();
			}
		}
	}
	
	/// <summary>
	/// Same flow as OnBuyTimeSlow for the Coin Multiplier level.
	/// </summary>
	protected void OnBuyCoinMultiplier()
	{
		if (GameData.CoinMultiplierLevel < 5)
		{
			if (GameData.CoinsToSpend >= PlayerData.CoinMultiplierPrices[GameData.CoinMultiplierLevel])
			{
				if (PlayerData.Coins < PlayerData.CoinMultiplierPrices[GameData.CoinMultiplierLevel]) {
					if (PlayerData.CoinMultiplier > 0) {
						PlayerData.CoinMultiplier--;
					}
					AVDialogBox.showConfirmBox( "Angry Gran Run is ANGRY", "Cheating is bad mmkay." );
				} else {
					PlayerData.CoinMultiplier++;
				}
				
				PlayerData.Coins -= PlayerData.CoinMultiplierPrices[GameData.CoinMultiplierLevel];
				
				if (PlayerData.Coins < 0)
				{
					PlayerData.Coins = 0;
				}
				
				GameData.CoinsToSpend = PlayerData.Coins;
				GameData.CoinMultiplierLevel = PlayerData.CoinMultiplier;
				StoreButtonCoinMultiplier.Level = PlayerData.CoinMultiplier;
				StoreButtonCoinMultiplier.MonetaryAmount = PlayerData.CoinMultiplierPrices[GameData.CoinMultiplierLevel];
				AudioManager.PlayShopUpgrade();
				m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
				CheckForAchievements();
			}
			else
			{
				NotEnoughCoins();
			}
		}
	}
	
	/// <summary>
	/// Same flow as OnBuyTimeSlow for the Magnet level.
	/// </summary>
	protected void OnBuyMagnet()
	{
		if (GameData.MagnetLevel < 5)
		{
			if (GameData.CoinsToSpend >= PlayerData.MagnetPrices[GameData.MagnetLevel])
			{
				if (PlayerData.Coins < PlayerData.MagnetPrices[GameData.MagnetLevel]) {
					if (PlayerData.Magnet > 0) {
						PlayerData.Magnet--;
					}
					AVDialogBox.showConfirmBox( "Angry Gran Run is ANGRY", "Cheating is bad mmkay." );
				} else {
					PlayerData.Magnet++;
				}
				
				PlayerData.Coins -= PlayerData.MagnetPrices[GameData.MagnetLevel];
				
				if (PlayerData.Coins < 0)
				{
					PlayerData.Coins = 0;
				}
				
				GameData.CoinsToSpend = PlayerData.Coins;
				GameData.MagnetLevel = PlayerData.Magnet;
				StoreButtonMagnet.Level = PlayerData.Magnet;
				StoreButtonMagnet.MonetaryAmount = PlayerData.MagnetPrices[GameData.MagnetLevel];
				AudioManager.PlayShopUpgrade();
				m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
				CheckForAchievements();
			}
			else
			{
				NotEnoughCoins();
			}
		}
	}

	/// <summary>
	/// Same flow as OnBuyTimeSlow for the Triple Value level.
	/// </summary>
	protected void OnBuyTripleValue()
	{
		if (GameData.TripleValueLevel < 5)
		{
			if (GameData.CoinsToSpend >= PlayerData.TripleValuePrices[GameData.TripleValueLevel])
			{
				if (PlayerData.Coins < PlayerData.TripleValuePrices[GameData.TripleValueLevel]) {
					if (PlayerData.TripleValue > 0) {
						PlayerData.TripleValue--;
					}
					AVDialogBox.showConfirmBox( "Angry Gran Run is ANGRY", "Cheating is bad mmkay." );
				} else {
					PlayerData.TripleValue++;
				}
				
				PlayerData.Coins -= PlayerData.TripleValuePrices[GameData.TripleValueLevel];
				
				if (PlayerData.Coins < 0)
				{
					PlayerData.Coins = 0;
				}
				
				GameData.CoinsToSpend = PlayerData.Coins;
				GameData.TripleValueLevel = PlayerData.TripleValue;
				StoreButtonTripleValue.Level = PlayerData.TripleValue;
				StoreButtonTripleValue.MonetaryAmount = PlayerData.TripleValuePrices[GameData.TripleValueLevel];
				AudioManager.PlayShopUpgrade();
				m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
				CheckForAchievements();
			}
			else
			{
				NotEnoughCoins();
			}
		}
	}

	/// <summary>
	/// Buys one double jump at the fixed price, after syncing the working balance to the saved
	/// coins. It does nothing once the permanent version is owned.
	/// </summary>
	protected void OnBuyDoubleJump()
	{
		if (PlayerData.PermaDoubleJump == 1) {return;}
		GameData.CoinsToSpend = PlayerData.Coins;

		if (GameData.CoinsToSpend >= PlayerData.DoubleJumpPrice)
		{
			PlayerData.Coins -= PlayerData.DoubleJumpPrice;
			PlayerData.DoubleJump++;
			GameData.CoinsToSpend = PlayerData.Coins;
			GameData.DoubleJumpQuantity = PlayerData.DoubleJump;
			StoreButtonDoubleJump.Level = PlayerData.DoubleJump;
			AudioManager.PlayShopUpgrade();
			m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		}
		else
		{
			NotEnoughCoins();
		}
	}

	/// <summary>
	/// Buys one resurrection at the fixed price; there is no permanent variant to check.
	/// </summary>
	protected void OnBuyResurrection()
	{
		GameData.CoinsToSpend = PlayerData.Coins;

		if (GameData.CoinsToSpend >= PlayerData.ResurrectionPrice)
		{
			PlayerData.Coins -= PlayerData.ResurrectionPrice;
			PlayerData.Resurrection++;
			GameData.CoinsToSpend = PlayerData.Coins;
			GameData.ResurrectionQuantity = PlayerData.Resurrection;
			StoreButtonResurrection.Level = PlayerData.Resurrection;
			AudioManager.PlayShopUpgrade();
			m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		}
		else
		{
			NotEnoughCoins();
		}
	}

	protected void OnBuySuperResurrection()
	{
		GameData.CoinsToSpend = PlayerData.Coins;
		
		if (GameData.CoinsToSpend >= PlayerData.SuperResurrectionPrice)
		{
			PlayerData.Coins -= PlayerData.SuperResurrectionPrice;
			PlayerData.SuperResurrection++;
			GameData.CoinsToSpend = PlayerData.Coins;
			GameData.SuperResurrectionQuantity = PlayerData.SuperResurrection;
			StoreButtonSuperResurrection.Level = PlayerData.SuperResurrection;
			AudioManager.PlayShopUpgrade();
			m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		}
		else
		{
			NotEnoughCoins();
		}
	}
	
	/// <summary>
	/// Buys one boost unless the permanent Boost is owned.
	/// </summary>
	protected void OnBuyBoost()
	{
		if (PlayerData.PermaBoost == 1 ) {return;}

		GameData.CoinsToSpend = PlayerData.Coins;

		if (GameData.CoinsToSpend >= PlayerData.BoostPrice)
		{
			
			PlayerData.Coins -= PlayerData.BoostPrice;
			PlayerData.Boost++;
			GameData.CoinsToSpend = PlayerData.Coins;
			GameData.BoostQuantity = PlayerData.Boost;
			StoreButtonBoost.Level = PlayerData.Boost;
			AudioManager.PlayShopUpgrade();
			m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		}
		else
		{
			NotEnoughCoins();
		}
	}

	protected void OnBuySuperBoost()
	{
		if (PlayerData.PermaSuperBoost == 1 ) {return;}

		GameData.CoinsToSpend = PlayerData.Coins;
		
		if (GameData.CoinsToSpend >= PlayerData.SuperBoostPrice)
		{
			PlayerData.Coins -= PlayerData.SuperBoostPrice;
			PlayerData.SuperBoost++;
			GameData.CoinsToSpend = PlayerData.Coins;
			GameData.SuperBoostQuantity = PlayerData.SuperBoost;
			AudioManager.PlayShopUpgrade();
			StoreButtonSuperBoost.Level = PlayerData.SuperBoost;
			m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		}
		else
		{
			NotEnoughCoins();
		}
	}

	/// <summary>
	/// Buys the permanent ability once; the button's level of 0 or 1 guards against buying it
	/// twice.
	/// </summary>
	protected void OnBuyPermaDoubleJump()
	{
		GameData.CoinsToSpend = PlayerData.Coins;

		if (StoreButtonPermaDoubleJump.Level==0)
		{
			if (GameData.CoinsToSpend >= PlayerData.PermaDoubleJumpPrice) 
			{
				PlayerData.Coins -= PlayerData.PermaDoubleJumpPrice;
				GameData.CoinsToSpend = PlayerData.Coins;
				AudioManager.PlayShopUpgrade();
				PlayerData.PermaDoubleJump = 1;
				StoreButtonPermaDoubleJump.Level = 1;
				m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
			}
			else
			{
				NotEnoughCoins();
			}
		}
	}
	
	protected void OnBuyPermaBoost()
	{
		GameData.CoinsToSpend = PlayerData.Coins;
		
		if (StoreButtonPermaBoost.Level==0)
		{
			if (GameData.CoinsToSpend >= PlayerData.PermaBoostPrice) 
			{
				PlayerData.Coins -= PlayerData.PermaBoostPrice;
				GameData.CoinsToSpend = PlayerData.Coins;
				AudioManager.PlayShopUpgrade();
				PlayerData.PermaBoost = 1;
				StoreButtonPermaBoost.Level = 1;
				m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
			}
			else
			{
				NotEnoughCoins();
			}
		}
	}
	
	protected void OnBuyPermaSuperBoost()
	{
		GameData.CoinsToSpend = PlayerData.Coins;
		
		if (StoreButtonPermaSuperBoost.Level==0)
		{
			if (GameData.CoinsToSpend >= PlayerData.PermaSuperBoostPrice) 
			{
				PlayerData.Coins -= PlayerData.PermaSuperBoostPrice;
				GameData.CoinsToSpend = PlayerData.Coins;
				AudioManager.PlayShopUpgrade();
				PlayerData.PermaSuperBoost = 1;
				StoreButtonPermaSuperBoost.Level = 1;
				m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
			}
			else
			{
				NotEnoughCoins();
			}
		}
	}

	protected void OnBuyPermaRez()
	{
	}

	#region skins

	/// <summary>
	/// Selecting a skin that is already unlocked only equips it. Otherwise the fixed price is
	/// charged and the skin is unlocked and equipped, or, if coins are short, the player is sent to
	/// the coin packs.
	/// </summary>
	protected void OnBuySkinA()
	{
		PlayerData.SkinSelected = 0;
		UpdateSkins();
	}
	
	protected void OnBuySkinB()
	{
		if (PlayerData.SkinBUnlocked == 1)
		{
			PlayerData.SkinSelected=1; UpdateSkins(); return;
		}
		
		GameData.CoinsToSpend = PlayerData.Coins;
		
		if (GameData.CoinsToSpend >= 15000) 
		{
			PlayerData.Coins -= 15000;
			GameData.CoinsToSpend = PlayerData.Coins;
			PlayerData.SkinBUnlocked=1;
			PlayerData.SkinSelected=1;
			UpdateSkins();
			m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		}
		else
		{
			NotEnoughCoins();
		}
	}
	
	protected void OnBuySkinC()
	{
		if (PlayerData.SkinCUnlocked == 1)
		{
			PlayerData.SkinSelected=2; UpdateSkins(); return;
		}
		
		GameData.CoinsToSpend = PlayerData.Coins;
		
		if (GameData.CoinsToSpend >= 20000) 
		{
			PlayerData.Coins -= 20000;
			GameData.CoinsToSpend = PlayerData.Coins;
			PlayerData.SkinCUnlocked=1;
			PlayerData.SkinSelected=2;
			UpdateSkins();
			m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		}
		else
		{
			NotEnoughCoins();
		}
	}
	
	protected void OnBuySkinD()
	{
		if (PlayerData.SkinDUnlocked == 1)
		{
			PlayerData.SkinSelected=3; UpdateSkins();return;
		}
		
		GameData.CoinsToSpend = PlayerData.Coins;
		
		if (GameData.CoinsToSpend >= 25000) 
		{
			PlayerData.Coins -= 25000;
			GameData.CoinsToSpend = PlayerData.Coins;
			PlayerData.SkinDUnlocked=1;
			PlayerData.SkinSelected=3;
			UpdateSkins();
			m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		}
		else
		{
			NotEnoughCoins();
		}
	}
	
	protected void OnBuySkinE()
	{
		if (PlayerData.SkinEUnlocked == 1)
		{
			PlayerData.SkinSelected=4;UpdateSkins();return;
		}
		
		GameData.CoinsToSpend = PlayerData.Coins;
		
		if (GameData.CoinsToSpend >= 30000) 
		{
			PlayerData.Coins -= 30000;
			GameData.CoinsToSpend = PlayerData.Coins;
			PlayerData.SkinEUnlocked=1;
			PlayerData.SkinSelected=4;
			UpdateSkins();
			m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		}
		else
		{
			NotEnoughCoins();
		}
	}
	
	/// <summary>
	/// F and G cannot be bought with coins; while locked they open the coin-pack screen, where the
	/// resource pack unlocks them.
	/// </summary>
	protected void OnBuySkinF()
	{
		if (PlayerData.SkinFUnlocked == 1)
		{
			PlayerData.SkinSelected=5;UpdateSkins();return;
		}
		
		OnMoreCoinsPressed();
		return;
	}
	
	protected void OnBuySkinG()
	{
		if (PlayerData.SkinGUnlocked == 1)
		{
			PlayerData.SkinSelected=6;UpdateSkins();return;
		}
		
		OnMoreCoinsPressed();
		return;
	}
	
	protected void OnBuySkinH()
	{
		if (PlayerData.SkinHUnlocked == 1)
		{
			PlayerData.SkinSelected=7;UpdateSkins();return;
		}
		
		GameData.CoinsToSpend = PlayerData.Coins;
		
		if (GameData.CoinsToSpend >= 50000) 
		{
			PlayerData.Coins -= 50000;
			GameData.CoinsToSpend = PlayerData.Coins;
			PlayerData.SkinHUnlocked=1;
			PlayerData.SkinSelected=7;
			UpdateSkins();
			m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		}
		else
		{
			NotEnoughCoins();
		}
	}
	
	protected void OnBuySkinGirl()
	{
		if (PlayerData.SkinGirlUnlocked == 1)
		{
			PlayerData.SkinSelected=8;UpdateSkins();return;
		}
		
		GameData.CoinsToSpend = PlayerData.Coins;
		
		if (GameData.CoinsToSpend >= 60000) 
		{
			PlayerData.Coins -= 60000;
			GameData.CoinsToSpend = PlayerData.Coins;
			PlayerData.SkinGirlUnlocked=1;
			PlayerData.SkinSelected=8;
			UpdateSkins();
			m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		}
		else
		{
			NotEnoughCoins();
		}
	}
	
	protected void OnBuySkinNinja()
	{
		
		if (PlayerData.SkinNinjaUnlocked == 1)
		{
			PlayerData.SkinSelected=9;UpdateSkins();return;
		}
		
		GameData.CoinsToSpend = PlayerData.Coins;
		
		if (GameData.CoinsToSpend >= 70000) 
		{
			PlayerData.Coins -= 70000;
			GameData.CoinsToSpend = PlayerData.Coins;
			PlayerData.SkinNinjaUnlocked=1;
			PlayerData.SkinSelected=9;
			UpdateSkins();
			m_CoinCountString = AVUtility.NumberWithCommas( GameData.CoinsToSpend );
		}
		else
		{
			NotEnoughCoins();
		}
	}
	#endregion skins	

	void OnQuitConfirm( bool yes )
	{
		if( yes == true )
		{
			Application.Quit();	
		}
	}
	
	/// <summary>
	/// Takes the lowest of the six upgrade levels: every upgrade at least 1 completes achievement
	/// 14, and every upgrade at 5 completes achievement 25.
	/// </summary>
	void CheckForAchievements()
	{
		int minUpgrade = GameData.TimeSlowlevel;
		minUpgrade = Mathf.Min( minUpgrade, GameData.SprintLevel );
		minUpgrade = Mathf.Min( minUpgrade, GameData.InvincibilityLevel );
		minUpgrade = Mathf.Min( minUpgrade, GameData.CoinMultiplierLevel );
		minUpgrade = Mathf.Min( minUpgrade, GameData.MagnetLevel );
		minUpgrade = Mathf.Min( minUpgrade, GameData.TripleValueLevel );

		if( minUpgrade > 0 )
		{
			AchievementData.Achievements[14].Progress = 1;
			
			if( minUpgrade > 4 )
			{
				AchievementData.Achievements[25].Progress = 1;
			}
		}
	}

	/// <summary>
	/// Reveals the main-menu buttons in steps: Play at once, Store after 0.1 s, More Coins after
	/// 0.2 s, and the two small buttons after 0.4 s.
	/// </summary>
	IEnumerator AnimateMainMenuButtons()
	{
		m_GUIMainMenuPlayButton.Active = true;
		m_GUIMainMenuStoreButton.Active = false;
		m_GUIMainMenuMoreCoinsButton.Active = false;
		m_GUIMainMenuSettingsButton.Active = false;
		m_GUIMainMenuStatsButton.Active = false;
		
		yield return new WaitForSeconds( 0.1f );
		m_GUIMainMenuStoreButton.Active = true;
		
		yield return new WaitForSeconds( 0.1f );
		m_GUIMainMenuMoreCoinsButton.Active = true;
		
		yield return new WaitForSeconds( 0.2f );
		m_GUIMainMenuSettingsButton.Active = true;
		m_GUIMainMenuStatsButton.Active = true;
	}
	
	/// <summary>
	/// Shows only the social buttons not yet used, Twitter first and Facebook 0.1 s later.
	/// </summary>
	IEnumerator AnimateMoreCoinsButtons()
	{
		GUIMoreCoins.ButtonFacebookLike.Active = false;
		GUIMoreCoins.ButtonTwitterLike.Active = false;
		
		if( PlayerData.TwitterLiked == 0 )
		{
			GUIMoreCoins.ButtonTwitterLike.Active = true;
			yield return new WaitForSeconds( 0.1f );
		}
		
		if( PlayerData.FacebookLiked == 0 )
		{
			GUIMoreCoins.ButtonFacebookLike.Active = true;
		}
	}
	
	/// <summary>
	/// Shows Back at once and More Coins 0.1 s later.
	/// </summary>
	IEnumerator AnimateStoreButtons()
	{
		m_ControlMoreCoinsButton.Active = false;
		m_ControlBackButton.Active = true;
		
		yield return new WaitForSeconds( 0.1f );
		m_ControlMoreCoinsButton.Active = true;
	}
	
#endregion //drawing
	
	#endregion //private
}
