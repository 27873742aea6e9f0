/*
 * Runs the title screen: it wires each button to a handler, hides seasonal seven-day promotion
 * buttons that are past their cutoff, already unlocked or finished, and may open a promotion, info
 * or what's-new popup. Every navigation handler goes through AnimatedHide, which sets m_Animating
 * so further taps are ignored until the slide-out ends and the chosen menu is opened.
 * ResetTransformsForAnimation sets the off-screen start positions that AnimatedShow tweens in from
 * and AnimatedHide tweens back to. LoadData and SaveData keep a per-key "last seen" time in
 * PlayerPrefs, which turns popups into at-most-once-per-calendar-day events.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

public class MenuMain : IMenu
{
	private const float ADVERT_HEIGHT_OFFSET = 0;

	public WhatsNewServerData whatNew;

	public UISprite TitleSprite;
	public UISprite StoreAlert;
	public UISprite DailyTaskAlert;
	public UISprite MissionAlert;
	public UISprite SubtitleSprite;
	public ButtonEventHandler DailyTaskButton;
	public ButtonEventHandler MissionsButton, MoreCoinsButton, OptionsButton, StoreButton, ScreenButton, LogoButtonHandler;
	public ButtonEventHandler Xmas12DaysButtonHandler, Cupid7DaysButtonHandler, Easter7DaysButtonHandler, Footballer7DaysButtonHandler, PlayButton;
	public GameObject ButtonsParent, TitleParentObject, XmasButtonParentObject, CupidButtonParentObject, EasterButtonParentObject, FootballerButtonParentObject;
	public UILabel TapToPlayLabel, XmasDaysRemainingLabel, CupidDaysRemainingLabel, EasterDaysRemainingLabel, FootballerDaysRemainingLabel;
	public DayPromoData footballDaysData;
	public TweenScale wobbleTween;

	bool m_Animating = false;

	/// <summary>
	/// Compared against DateTime.Now.Date, so a promotion stays visible through the whole cutoff
	/// day and disappears on the next one.
	/// </summary>
	public static DateTime cuttoffDateCupid 		= new DateTime(2014, 2, 24);
	public static DateTime cuttoffDateEasterBunny 	= new DateTime(2014, 5, 1);
	public static DateTime cuttoffDateFootballer 	= new DateTime(2014, 7, 14);

	/// <summary>
	/// Holds the timestamp read by the latest LoadData call, which is the previous visit for that
	/// key, not the current time.
	/// </summary>
	private DateTime m_CurrentTimeStamp;
	/// <summary>
	/// Limits the what's-new popup to one showing per lifetime of this component, however often
	/// Show runs.
	/// </summary>
	private bool hasShownYet = false;
	private bool movingButtons = false;

	/// <summary>
	/// Stores the current local time under the scrambled form of the key. Both this and LoadData
	/// use the invariant culture's date format, so a change of the device's region keeps it readable.
	/// </summary>
	public void SaveData(string cutOffTime)
	{
		string dataToSave = DateTime.Now.ToString(CultureInfo.InvariantCulture);
		
		PlayerPrefs.SetString(AVUtility.ScrambleStringFlip(cutOffTime), dataToSave);
		PlayerPrefs.Save();			
	}
	/// <summary>
	/// Reads the stored time for the key and then immediately overwrites it with now through
	/// SaveData. A second call on the same day therefore sees today's date. A missing key yields
	/// DateTime.MinValue, so the first ever check counts as many days ago.
	/// </summary>
	public void LoadData(string cutOffTime)
	{
		string loadedString = PlayerPrefs.GetString(AVUtility.ScrambleStringFlip(cutOffTime), string.Empty);
		if(loadedString != string.Empty)
		{
			m_CurrentTimeStamp = DateTime.Parse(loadedString, CultureInfo.InvariantCulture);
		}
		else
		{
			m_CurrentTimeStamp = DateTime.MinValue;
		}
		SaveData(cutOffTime);					
	}

	/// <summary>
	/// Handlers are attached here, so a button tapped before Start runs does nothing.
	/// </summary>
	private void Start()
	{
		DailyTaskButton.onTouchUpInside += DailyTaskButtonOnClick;
		MissionsButton.onTouchUpInside += MissionsButtonOnClick;
		MoreCoinsButton.onTouchUpInside += MoreCoinsButtonOnClick;
		OptionsButton.onTouchUpInside += OptionsButtonOnClick;
		StoreButton.onTouchUpInside += StoreButtonOnClick;
		ScreenButton.onTouchUpInside += ScreenOnClick;
		LogoButtonHandler.onTouchUpInside += OnLogoClick;
		Xmas12DaysButtonHandler.onTouchUpInside += Xmas12DaysButtonOnClick;
		Cupid7DaysButtonHandler.onTouchUpInside += CupidButtonOnClick;
		Easter7DaysButtonHandler.onTouchUpInside += EasterButtonOnClick;
		Footballer7DaysButtonHandler.onTouchUpInside += FootballButtonOnClick;

		MenuCostume tempMainMenu = NMenuManager.Manager.GetCostumeMenu();

		// A promotion button is hidden once its cutoff has passed or its character is already
		// unlocked. UpdateSpecialButtons can only hide buttons, so a button hidden here stays
		// hidden.
		if(DateTime.Now.Date > cuttoffDateCupid 
		   || !tempMainMenu.Characters.IsCharacterLocked(tempMainMenu.Characters.Cupid.ObjectData))
		{
			CupidButtonParentObject.SetActive(false);
		}
		
		if(DateTime.Now.Date > cuttoffDateEasterBunny 
		   || !tempMainMenu.Characters.IsCharacterLocked(tempMainMenu.Characters.EasterBunny.ObjectData))
		{
			EasterButtonParentObject.SetActive(false);
		}
		
		if(DateTime.Now.Date > cuttoffDateFootballer 
		   || !tempMainMenu.Characters.IsCharacterLocked(tempMainMenu.Characters.Footballer.ObjectData))
		{
			FootballerButtonParentObject.SetActive(false);
		}
		else
		{
			// Calling LoadData refreshes the stored time even when no popup follows, so the
			// football menu pops up at most once per calendar day.
			LoadData("PromotionMenuShow");
			
			// Only dates are compared, so a visit at 23:59 followed by one at 00:01 gives a
			// difference of 1 and shows the popup.
			int dayDifference = (DateTime.Now.Date - m_CurrentTimeStamp.Date).Days;
			if(dayDifference >= 1)
			{
				MenuCostume tempMainMenuPopup = NMenuManager.Manager.GetCostumeMenu();
				
				GranRunCharacters.CharacterData tempFootballerData = tempMainMenuPopup.Characters.GetCharacterDataForPrefab(tempMainMenuPopup.Characters.Footballer.ObjectData);
				if(tempMainMenuPopup.Characters.IsCharacterLocked(tempFootballerData.ObjectData))
				{
					NMenuManager.Manager.DisplayFootballMenu();
				}
			}
		}
		
		UpdateSpecialButtons();

		// The play button shares the screen-tap handler, so both start the game the same way.
		PlayButton.onTouchUpInside += ScreenOnClick;
		// Puts the title and buttons at their off-screen positions before the first Show animates
		// them in.
		ResetTransformsForAnimation();

		if ( !AVApplication.HasTouchscreen() )
		{
			TapToPlayLabel.text = "PRESS SCREEN TO PLAY!";
		}
	}

	private void OnLogoClick(object sender, EventArgs e)
	{
		wobbleTween.enabled = true;
		wobbleTween.Reset();
		wobbleTween.Play(true);
	}

	/// <summary>
	/// Like every navigation handler here, this ignores taps while a hide animation runs, logs
	/// analytics, then opens the target only after the slide-out finishes.
	/// </summary>
	void ScreenOnClick(object sender, EventArgs e)
	{
		if ( !m_Animating )
		{
			Flurry.TrackEvent("MainMenuNav", "Play", "Button");
			Flurry.TrackEvent("PlayGame", "Main Menu", "Location");
			StartCoroutine(AnimatedHide(delegate {NMenuManager.Manager.PlayGame();}));
			AudioManager.Manager.PlaySound(AudioManager.Manager.MenuBongoTry);
		}
	}

	void StoreButtonOnClick(object sender, EventArgs e)
	{
		if ( !m_Animating )
		{
			Flurry.TrackEvent("MainMenuNav", "Store", "Button");
			StartCoroutine(AnimatedHide(delegate {NMenuManager.Manager.DisplayStoreMenu();}));
			AudioManager.PlayMenuForward();
		}
	}

	void OptionsButtonOnClick(object sender, EventArgs e)
	{
		if ( !m_Animating )
		{
			Flurry.TrackEvent("MainMenuNav", "Options", "Button");
			StartCoroutine(AnimatedHide(delegate {NMenuManager.Manager.DisplayOptionsMenu();}));
			AudioManager.PlayMenuForward();
		}
	}

	void MoreCoinsButtonOnClick(object sender, EventArgs e)
	{
		if ( !m_Animating )
		{
			Flurry.TrackEvent("MainMenuNav", "Costumes", "Button");
			Flurry.TrackEvent("OpenCostumes", "Main Menu", "Location");
			StartCoroutine(AnimatedHide(delegate {NMenuManager.Manager.DisplayCostumePanel();}));
			AudioManager.PlayMenuForward();
		}
	}
	
	void MissionsButtonOnClick(object sender, EventArgs e)
	{
		if ( !m_Animating )
		{
			Flurry.TrackEvent("MainMenuNav", "Missions", "Button");
			StartCoroutine(AnimatedHide(delegate {NMenuManager.Manager.DisplayMissionsMenu();}));
			AudioManager.PlayMenuForward();
		}

	}

	void DailyTaskButtonOnClick(object sender, EventArgs e)
	{
		if ( !m_Animating )
		{
			Flurry.TrackEvent("MainMenuNav", "Daily Task", "Button");
			StartCoroutine(AnimatedHide(delegate {NMenuManager.Manager.DisplayDailyTaskMenu();}));
			AudioManager.PlayMenuForward();
		}		
	}

	void Xmas12DaysButtonOnClick(object sender, EventArgs e)
	{
		if ( !m_Animating )
		{
			Flurry.TrackEvent("MainMenuNav", "12 Days Xmas", "Button");
			StartCoroutine(AnimatedHide(delegate {NMenuManager.Manager.DisplayXmas12DaysMenu();}));
			AudioManager.PlayMenuForward();
		}
	}

	void CupidButtonOnClick(object sender, EventArgs e)
	{
		if ( !m_Animating )
		{
			Flurry.TrackEvent("MainMenuNav", "7 Days Love", "Button");
			StartCoroutine(AnimatedHide(delegate {NMenuManager.Manager.Display7DaysLoveMenu();}));
			AudioManager.PlayMenuForward();
		}
	}
	
	void EasterButtonOnClick(object sender, EventArgs e)
	{
		if ( !m_Animating )
		{
			Flurry.TrackEvent("MainMenuNav", "7 Days Easter", "Button");
			StartCoroutine(AnimatedHide(delegate {NMenuManager.Manager.Display7DaysEasterMenu();}));
			AudioManager.PlayMenuForward();
		}
	}

	void FootballButtonOnClick(object sender, EventArgs e)
	{
		if ( !m_Animating )
		{
			Flurry.TrackEvent("MainMenuNav", "7 Days Football", "Button");
			StartCoroutine(AnimatedHide(delegate {NMenuManager.Manager.DisplayFootballMenu();}));
			AudioManager.PlayMenuForward();
		}
	}

	void BunnyButtonOnClick(object sender, EventArgs e)
	{
		if ( !m_Animating )
		{
			Flurry.TrackEvent("MainMenuNav", "7 Days Easter", "Button");
			StartCoroutine(AnimatedHide(delegate {NMenuManager.Manager.Display7DaysEasterMenu();}));
			AudioManager.PlayMenuForward();
		}
	}

	/// <summary>
	/// Each campaign has seven days. The label shows days left, so 3 completed days gives "4".
	/// Seven or more completed days hides the button.
	/// </summary>
	void UpdateSpecialButtons()
	{
		CupidDaysData.LoadData();
		EasterBunnyDaysData.LoadData();
		footballDaysData.LoadData();

		if(CupidDaysData.NumberDaysCompleted >= 7)
		{
			CupidButtonParentObject.gameObject.SetActive(false);
		}
		else
		{
			CupidDaysRemainingLabel.text = (7 - CupidDaysData.NumberDaysCompleted).ToString();
			CupidDaysRemainingLabel.gameObject.SetActive(true);
		}


		if(EasterBunnyDaysData.NumberDaysCompleted >= 7)
		{
			EasterButtonParentObject.gameObject.SetActive(false);
		}
		else
		{
			EasterDaysRemainingLabel.text = (7 - EasterBunnyDaysData.NumberDaysCompleted).ToString();
			EasterDaysRemainingLabel.gameObject.SetActive(true);
		}

		if(footballDaysData.NumberDaysCompleted >= 7)
		{
			FootballerButtonParentObject.gameObject.SetActive(false);
		}
		else
		{
			FootballerDaysRemainingLabel.text = (7 - footballDaysData.NumberDaysCompleted).ToString();
			FootballerDaysRemainingLabel.gameObject.SetActive(true);
		}
	}

	public override void Show()
	{
		base.Show();
		
		// AnimatedShow leaves m_Animating unset, so buttons respond during the slide-in.
		StartCoroutine(AnimatedShow());
		
		AchievementData.SendAchievementsToGameCenter();
		
		NGUITools.SetActive(PlayButton.gameObject, false);

		// Alert badges follow the current sale and player flags on every Show. The mission and
		// daily alerts are optional and skipped when unassigned.
		if (SaleManager.IsSaleDay())
		{
			NGUITools.SetActive(StoreAlert.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(StoreAlert.gameObject, false);
		}

		if(MissionAlert != null)
		{
			if(PlayerData.ShowingNewMissionTag)
			{
				NGUITools.SetActive(MissionAlert.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(MissionAlert.gameObject, false);
			}
		}

		if(DailyTaskAlert != null)
		{
			if(PlayerData.ShowingNewDailyMissionTag)
			{
				NGUITools.SetActive(DailyTaskAlert.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(DailyTaskAlert.gameObject, false);
			}
		}

		if(SubtitleSprite != null)
		{
			NGUITools.SetActive(SubtitleSprite.gameObject, false);
		}

		CupidDaysData.LoadData();

		UpdateSpecialButtons();
		
		// Refreshes the stored time on each Show, so the Easter info popup below appears at most
		// once per calendar day.
		LoadData("EasterInfoCutoffTimer");

		bool bStartingTutorial = false;

		// GetInt returns 0 for a missing key, so players without that pref pass this check. The
		// popup also needs the last visit before today and today before the Easter cutoff.
		if(PlayerPrefs.GetInt("EasterBunnyPopup") <= 0)
		{
			if(DateTime.Now.Date > m_CurrentTimeStamp.Date)
			{
				if(DateTime.Now.Date < cuttoffDateEasterBunny)
				{
					bStartingTutorial = true;
					
					NMenuManager.Manager.DisplayEasterBunnyInfoMenu();
				}
			}
		}

		// The what's-new popup waits if the Easter popup opened on this Show. It also needs a
		// non-empty server version code that differs from the running version.
		if(!bStartingTutorial && !hasShownYet && !string.IsNullOrEmpty(whatNew.versionCode) && GameConstants.VersionNumber != whatNew.versionCode)
		{
			hasShownYet = true;
			NMenuManager.Manager.DisplayWhatsNew();
		}
	}

	public override void Hide()
	{
		base.Hide();
		AVAdwhirlManager.Instance.HideAdvert();
	}

	void Update()
	{
	}

	/// <summary>
	/// The movingButtons flag drops calls made while a tween is running. It clears after
	/// TWEEN_POSITION_TIME seconds, when the tween should have finished.
	/// </summary>
	IEnumerator MoveBottomButtons(Vector3 pos)
	{
		if(movingButtons)
		{
			yield break;
		}

		movingButtons = true;
		AVUtility.TweenPositionEaseInOut(ButtonsParent, TWEEN_POSITION_TIME, pos);
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);
		movingButtons = false;
	}
	
	/// <summary>
	/// Positions are reset first so the tweens always start from the same place. The coroutine ends
	/// at once and leaves the tweens running on their own.
	/// </summary>
	IEnumerator AnimatedShow()
	{
		ResetTransformsForAnimation();
		
		TweenAlpha.Begin(TapToPlayLabel.gameObject, TWEEN_POSITION_TIME, 1);
		AVUtility.TweenPositionEaseInOut(TitleParentObject, TWEEN_POSITION_TIME, new Vector3(0, -250, 0));
		AVUtility.TweenPositionEaseInOut(XmasButtonParentObject, TWEEN_POSITION_TIME, Vector3.zero);
		AVUtility.TweenPositionEaseInOut(CupidButtonParentObject, TWEEN_POSITION_TIME, Vector3.zero);
		yield break;
	}
	
	/// <summary>
	/// The target positions match ResetTransformsForAnimation, so a later AnimatedShow starts where
	/// this ended. finishAction runs before m_Animating clears, so no tap can slip in between.
	/// </summary>
	IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;
		AVAdwhirlManager.Instance.HideAdvert();
		
		TweenAlpha.Begin(TapToPlayLabel.gameObject, TWEEN_POSITION_TIME, 0);
		AVUtility.TweenPositionEaseInOut(TitleParentObject, TWEEN_POSITION_TIME, new Vector3(0, 142, 0));
		AVUtility.TweenPositionEaseInOut(ButtonsParent, TWEEN_POSITION_TIME, new Vector3(0, 0, 0));
		AVUtility.TweenPositionEaseInOut(XmasButtonParentObject, TWEEN_POSITION_TIME, new Vector3(-240, 0, 0));
		AVUtility.TweenPositionEaseInOut(CupidButtonParentObject, TWEEN_POSITION_TIME, new Vector3(-240, 0, 0));
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);
		finishAction();
		m_Animating = false;
		
		yield break;
	}
	
	void ResetTransformsForAnimation()
	{
		TapToPlayLabel.alpha = 0;

		TitleParentObject.transform.localPosition = new Vector3(0, 142, 0);
		ButtonsParent.transform.localPosition = new Vector3(0, 0, 0);
		XmasButtonParentObject.transform.localPosition = new Vector3(-240, 0, 0);
		CupidButtonParentObject.transform.localPosition = new Vector3(-240, 0, 0);
	}

	public override void OnBackButtonPressed()
	{
		// Player data is saved before the quit prompt appears. Nothing happens if a dialog is
		// already open or the platform can't quit to the desktop.
		if ( !AVMsgBox.IsShowingDialog() && AVApplication.CanQuitToDesktop() )
		{
			PlayerData.SaveAll();
			AVMsgBox.Show("Are You Sure?", 
				"Gran still needs you to help her!" + System.Environment.NewLine + "Are you sure you want to quit?",
                AVMsgBoxType.YES_NO, ExitMsgBoxResponse);
		}
	}
	
	public override string ToString()
	{
		return string.Format("Main Menu");
	}
	
	#region AVMsgBox responders
	/// <summary>
	/// "Yes" pops this menu after the slide-out. The m_Animating check stops a second hide if one
	/// is already running.
	/// </summary>
	private void ExitMsgBoxResponse(AVMsgBoxResponse response)
	{
		if ( response == AVMsgBoxResponse.YES && !m_Animating )
		{
			StartCoroutine(AnimatedHide(delegate { NMenuManager.Manager.PopMenu(); }));
			AudioManager.PlayMenuBack();
		}
	}
	#endregion
}
