/*
 * Holds the shared state of the menu and HUD layer as fields only, with no methods. Public fields
 * are Unity-serialized slots for textures, GUI styles, controls, audio sources and clips that are
 * set on the component. Protected fields hold layout rectangles, offsets, timers and flags for
 * derived classes to fill and read. MenuSysButtonEvents derives from this class and so inherits
 * all of it. A static Instance slot and the nested MenuSlideFunction delegate are the only members
 * that reach beyond a single field of state.
 */
using UnityEngine;

public class MenuSysData : MonoBehaviour
{
	////Vars
	protected const float ButtonTargetWidth = 410;
	/// <summary>
	/// These compile-time constants give a reference button size of 410 by 122, a width-to-height
	/// ratio of about 3.36. Being const, they cannot differ per instance or be edited in the
	/// Inspector.
	/// </summary>
	protected const float ButtonTargetHeight = 122;
	protected float scoreRectOffset;
	/// <summary>
	/// scoreRectOffset has no initializer, so it starts at 0 rather than at this -140 base.
	/// </summary>
	protected float scoreRectOffsetBase = -140f;
	/// <summary>
	/// Both boost flags default to false and, being non-public, are not saved by Unity
	/// serialization.
	/// </summary>
	protected bool canBoost;
	protected bool canSuperBoost;
	public GameObject FlashMoreGranButton;

	/// <summary>
	/// Static, so one slot is shared by every MenuSysData and derived component. Its type is
	/// MenuSys rather than this class, and it starts null, so readers must check it before use.
	/// </summary>
	public static MenuSys Instance = null;
	
	//These delegates switch functions as the menu slides in.
	protected MenuSlideFunction m_MenuSlideFunction = null;
	
	//Temp run object
	protected csTempleRun templeRunobject;
	
	//Options related variables
	protected GUISlider m_SensitivitySlider;
	/// <summary>
	/// The three sliders have no initializer and stay null until derived code creates them, so
	/// touching a member of one earlier throws a NullReferenceException.
	/// </summary>
	protected GUISlider m_SoundSlider;
	protected GUISlider m_MusicSlider;
	public Texture2D m_DistanceBackTexture;
	/// <summary>
	/// Unity serializes public fields, so a value saved on the component in a scene or prefab
	/// replaces these null initializers when it loads.
	/// </summary>
	public SmartTexture2D	m_SliderTexture			= null;
	public SmartTexture2D	m_SliderThumbTexture	= null;
	/// <summary>
	/// Rect is a struct, so ScoreRect starts as a zero-sized rectangle at the origin rather than
	/// null.
	/// </summary>
	protected Rect ScoreRect;
	
	//Fade In variables
	protected Texture2D m_FadeTexture = null;
	

	
	//Titles
	public SmartTexture2D	m_Logo = null;
	public Texture2D m_StatisticsHeaderTexture;
	public SmartTexture2D OptionsHeaderTexture;
	public SmartTexture2D OptionsSensitivityTexture;
	public SmartTexture2D OptionsMusicTexture;
	public SmartTexture2D OptionsSoundTexture;
	public SmartTexture2D OptionsPlus;
	public SmartTexture2D OptionsMinus;
	
	public Texture2D MoreCoinsTitleTexture;
	public Texture2D MoreCoinsButtonBackTexture;
	public Texture2D MoreCoinsButtonBuyTexture;
	public Texture2D MoreCoinsCoinIconATexture;
	public Texture2D MoreCoinsCoinIconBTexture;
	public Texture2D MoreCoinsCoinIconCTexture;
	public Texture2D MoreCoinsCoinIconDTexture;
	

	public Texture2D CoinCountTexture;
	public Texture2D StatisticsTitleTexture;
	public Texture2D UpArrow;
	public Texture2D DownArrow;
	public Texture2D GameOverTitleTexture;
	public Texture2D GameOverScoreTexture;
	public Texture2D GameOverDistanceTexture;
	public Texture2D GameOverCoinsTexture;
	public Texture2D GameOverMultiplierTexture;
	public Texture2D GameOverStoreCounterTexture;
	public Texture2D GameOverFacebookPanelTexture;
	public Texture2D GameOverHighScoreBack;
	public Texture2D GameOverHighScoreText;
	public Texture2D PauseTitleTexture;
	
	//Store images
	public GranRunStoreTextures StoreTextures;
	public GranRunStoreIcons StoreIconTextures;
	public GranRunHUDTextures HUDTextures;
  public GranRunGameOverGUI GUIGameover;
	public GranRunGUIButtonStyles ButtonStyles;
	public GranRunGUIMoreCoins GUIMoreCoins;
	public GranRunAchievementScreen GUIAchievements;
	public GranRunPauseScreen GUIPause;
	public GranRunTutorialScreen GUITutorial;
  public GranRunCharacters Characters;
	
	//Styles
	public GUIStyle StylePlayButton;
	public GUIStyle StyleStatsButton;
	public GUIStyle StyleOptionsButton;
	public GUIStyle StyleStoreButton;
	public GUIStyle StyleMoreCoinsButton;
	public GUIStyle StyleBackButton;
	public GUIStyle StyleRunAgainButton;
	public GUIStyle StyleMainMenuButton;
	public GUIStyle StyleFacebookButton;
	public GUIStyle StyleStoreSmallButton;
	public GUIStyle StyleMoreCoinsBuyButton;
	public GUIStyle StyleCoinsText;
	
	public GUISkin SkinOptions;
	
	/// <summary>
	/// Three minus and three plus controls, lettered A to C. They are public, so each one is
	/// assigned on the component.
	/// </summary>
	public GUITextureControl MinusA;
	public GUITextureControl MinusB;
	public GUITextureControl MinusC;
	public GUITextureControl PlusA;
	public GUITextureControl PlusB;
	public GUITextureControl PlusC;
	
	public GUIStyle StyleGameOverFacebookButton;
	public GUIStyle StyleGameOverFacebookYesButton;
	public GUIStyle StyleGameOverFacebookNoButton;	
	public GUIStyle StyleGameOverUpgradesAvailable;
	public GUIStyle StyleGameOverStoreButton;
	public GUIStyle StyleGameOverRunButton;
	public GUIStyle StyleGameOverMainMenuButton;
	public GUIStyle StyleGameOverStatText;
	public GUIStyle StyleDeathReason;
	public GUIStyle StylePauseButton;
	public GUIStyle StyleScoreRect;
	public GUIStyle StyleDistanceText;
	public GUIStyle StylePauseResumeButton;
	public GUIStyle StylePauseNewGameButton;
	
	public GameObject LensFlareObj;

	public Texture2D AchievementIcon;
	/// <summary>
	/// AchievementControl is not serialized and starts null, while the serialized AchievementIcon
	/// above supplies its texture slot.
	/// </summary>
	protected GUITextureControl AchievementControl;
	protected bool m_AchievementShowing = false;
	
	// Fonts
	public GUIStyle	StyleMenuText;
	public GUIStyle	StyleGameText;
	

	//Textures
	public GUITexture PauseButtonTexture;
	public GUITexture ScoreTexture;

	// Main menu button sizes, as a percentage of screen height
	protected float m_ButtonXPos;
	protected float m_ButtonWidth;
	protected float m_ButtonHeight;

	protected Rect m_LogoRect;
	

	/// <summary>
	/// These are main menu layout values: an X position, the gap between buttons, a button size and
	/// a starting height. None has an initializer, so all of them are 0 until derived code computes
	/// them.
	/// </summary>
	protected float m_MainMenuButtonXPos;
	protected float m_MainMenuButtonGap;
	protected float m_MainMenuButtonWidth;
	protected float m_MainMenuButtonHeight;
	protected float m_MainMenuButtonStartHeight;

	
	protected Rect OptionsTitleRect;
	protected Rect OptionsSensitivityRect;
	protected Rect OptionsSoundRect;
	protected Rect OptionsMusicRect;
	
	protected Rect MoreCoinsTitleRect;
	protected Rect CoinCountImageRect;
	protected Rect CoinCountTextRect;
	
	protected Rect StatisticsTitleRect;
	
	protected Rect StoreTitleRect;
	protected Rect StoreMoreCoinsRect;
	
	protected Rect HUDPauseButtonRect;
	protected Rect HUDScoreRect;
	
	protected Rect	HUDCoinsRect;
	protected Rect HUDCoinsTextureRect;
	protected Rect	HUDMultiplierRect;
	protected Rect	HUDMultiplierFillRect;
	protected Rect	HUDMultiplierTextRect;
	protected Rect HUDScoreTextRect;
	protected Rect	HUDMultiplierGlowRect;
	protected Rect	HUDChavsBashedRect;
	protected Rect	HUDChavsBasedTextRect;
	protected Rect HUDDistanceCounterRect;
	
	protected float	HUDDisplayedMultiplier;
	
	protected Rect PauseTitleRect;
	
	//The GUIScroller Labels
	protected string score = string.Empty;
	/// <summary>
	/// Both scroller labels start as empty strings rather than null, so string operations on them
	/// work before the first update.
	/// </summary>
	protected string coins = string.Empty;
	
	//Facebook support
	public bool m_FacebookPopupOpen;
	
	//Stopwatches et al
	protected float m_BackBarSpeed;
	
	//Scroll Buttons
	protected GUITouchScrollButton StoreButtonTimeSlow;
	protected GUITouchScrollButton StoreButtonSprint;
	protected GUITouchScrollButton StoreButtonInvincibility;
	protected GUITouchScrollButton StoreButtonCoinMultiplier;
	protected GUITouchScrollButton StoreButtonMagnet;
	protected GUITouchScrollButton StoreButtonTripleValue;
	protected GUITouchScrollButton StoreButtonDoubleJump;
	protected GUITouchScrollButton StoreButtonResurrection;
	protected GUITouchScrollButton StoreButtonSuperResurrection;
	protected GUITouchScrollButton StoreButtonBoost;
	protected GUITouchScrollButton StoreButtonSuperBoost;
	protected GUITouchScrollButton StoreButtonPermaDoubleJump;
	protected GUITouchScrollButton StoreButtonPermaBoost;
	protected GUITouchScrollButton StoreButtonPermaSuperBoost;
	/// <summary>
	/// Ten skin buttons, lettered A to J, follow the fourteen named store buttons above. Like
	/// those, they are protected and start null.
	/// </summary>
	protected GUITouchScrollButton StoreButtonSkinA;
	protected GUITouchScrollButton StoreButtonSkinB;
	protected GUITouchScrollButton StoreButtonSkinC;
	protected GUITouchScrollButton StoreButtonSkinD;
	protected GUITouchScrollButton StoreButtonSkinE;
	protected GUITouchScrollButton StoreButtonSkinF;
	protected GUITouchScrollButton StoreButtonSkinG;
	protected GUITouchScrollButton StoreButtonSkinH;
	protected GUITouchScrollButton StoreButtonSkinI;
	protected GUITouchScrollButton StoreButtonSkinJ;
	

	
	// UI controls	
	protected GUIRectangleControl		m_GUIParentControl		= null;
	/// <summary>
	/// Each HUD and main menu control here starts explicitly null and is not serialized, so derived
	/// code must build it before use.
	/// </summary>
	protected GUITextureControl			m_GUIChavsBashedControl	= null;
	protected GUILabelControl			m_GUIChavsBashedTextControl	= null;
	protected GUITextureControl			m_GUIDistanceControl	= null;
	protected GUILabelControl			m_GUIDistanceTextControl	= null;
	protected GUITextureControl			m_GUIDoubleJumpsRemaining	= null;
	protected GUITextureControl			m_GUIResurrectionsRemaining	= null;
	protected GUILabelControl			m_GUIDoubleJumpsText		= null;
	protected GUILabelControl			m_GUIResurrectionsText		= null;
	protected GUIButtonControl	m_GUIMainMenuPlayButton		= null;
	protected GUIButtonControl			m_GUIMainMenuStoreButton		= null;
	protected GUIButtonControl			m_GUIMainMenuMoreCoinsButton	= null;
	protected GUIButtonControl			m_GUIMainMenuSettingsButton	= null;
	protected GUIButtonControl			m_GUIMainMenuStatsButton		= null;
	protected GUIButtonControl			m_ControlBackButton	= null;
	
	protected GUIButtonControl	m_ControlMoreCoinsButton	= null;
	
	/// <summary>
	/// One button slot each for Android and iOS, both starting null.
	/// </summary>
	protected GUIButtonControl m_AndroidButtonOne = null;
	protected GUIButtonControl m_IOSButtonOne = null;
	
	public AudioSource m_SoundSource;
	public AudioSource m_MusicSource;
	
	/// <summary>
	/// The touch scroll and the message box are public and stay null unless set on the component or
	/// by code.
	/// </summary>
	public GUITouchScroll m_TouchScroll = null;

	public GUIMessageBox MessageBox = null;
	


	/// <summary>
	/// Not serialized, so it starts false on every new component.
	/// </summary>
	protected bool m_SentFacebookScore	= false;
	
	protected Rect m_ScreenRect;
	

	
	/// <summary>
	/// Both clips default to null unless assigned on the component.
	/// </summary>
	public AudioClip MainMusic = null;
	public AudioClip AmbientNoise = null;
	
	//GameOver vars

	protected float m_HighScoreBackWidth;
	/// <summary>
	/// The high score panel size and its size offset start at 0, and highscoreBounceUp starts
	/// false.
	/// </summary>
	protected float m_HighScoreBackHeight;
	protected float m_HighscoreSizeOffset;
	protected bool highscoreBounceUp;
	
	//GameOverStoreCounter
	protected bool DistanceRectDisplaying;
	/// <summary>
	/// Starts at -250, the same value as ChavBashRectOffset, while DistanceRectDisplayTimer starts
	/// at 0 and DistanceRectDisplaying starts false.
	/// </summary>
	protected float DistanceRectDisplayOffset = -250;
	protected float DistanceRectDisplayTimer;
	
	protected string m_CoinCountString = string.Empty;

	protected float ChavBashRectOffset = -250;
		
	protected int m_UpgradesAvailable;
	
	//arrows
	protected float m_ArrowXPos;
	/// <summary>
	/// The arrow layout values all start at 0 until computed, while arrowsUp below starts true.
	/// </summary>
	protected float m_ArrowWidth;
	protected float m_ArrowHeight;
	protected float m_UpArrowYPos;
	protected float m_DownArrowYPos;
	protected float m_ArrowOffset;
	protected bool arrowsUp = true;
	
	protected bool m_WasInStore;
	
	/// <summary>
	/// Starts at 1.0, unlike the other timers here, which start at 0.
	/// </summary>
	protected float storeTimer = 1.0f;
	
	/// <summary>
	/// Nested, parameterless and void, so code outside refers to it as
	/// MenuSysData.MenuSlideFunction. m_MenuSlideFunction holds one and starts null, and invoking
	/// it while null throws a NullReferenceException.
	/// </summary>
	public delegate void MenuSlideFunction();
}
