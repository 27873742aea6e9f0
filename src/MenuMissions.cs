/*
 * Shows the missions panel with the completed-achievement count, the current mission index and
 * their sum as a multiplier. Its buttons slide the panel down and then wait for the manager to
 * hide the mission tabs before navigating. Input is ignored while this panel or the manager's
 * mission tabs are animating. Show clears the new-mission flag that the main menu reads for its
 * alert badge.
 */
using UnityEngine;
using System.Collections;
using System;

public class MenuMissions : IMenu {

	public ButtonEventHandler BackButton;
	public ButtonEventHandler AchievementsButton;
	public ButtonEventHandler PlayButton;
	public GameObject ButtonParentObject;

	bool m_Animating = false;

	public UILabel AchievementsLabel;
	public UILabel MissionLabel;
	public UILabel TotalMultiplierLabel;
	
	void Start()
	{
		BackButton.GetComponent<ButtonEventHandler>().onTouchUpInside += BackButtonOnClick;
		AchievementsButton.GetComponent<ButtonEventHandler>().onTouchUpInside += AchievementsButtonOnClick;
		PlayButton.GetComponent<ButtonEventHandler>().onTouchUpInside += PlayButtonOnClick;
	}

	public override void Show()
	{
		base.Show();
		
		UpdateAllMissionTabs();
		
		StartCoroutine(AnimatedShow());
		
		// Clearing the flag means the main menu's mission alert stays off until the flag is set
		// again.
		PlayerData.ShowingNewMissionTag = false;
	}

	IEnumerator AnimatedShow()
	{
		// Unlike the main menu, this blocks button taps during the slide-in as well.
		m_Animating = true;
		
		ButtonParentObject.transform.localPosition = new Vector3(0, -240, 0);
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, new Vector3(0, 0, 0));
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);
			
		m_Animating = false;
		
		yield break;
	}
	
	IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;
		
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, new Vector3(0, -240, 0));
		
		// The finish action runs only after the manager's tab-hiding coroutine has finished.
		yield return StartCoroutine(NMenuManager.Manager.AnimateHideMissionTabs());
		
		finishAction();
		m_Animating = false;
		
		yield break;
	}

	public void UpdateAllMissionTabs()
	{

		AchievementsLabel.text = AchievementData.CompletedAchievements().ToString ("N0");

		MissionLabel.text = Mission.CurrentMissionIndex.ToString("N0");

		// The multiplier adds the two counts, so 5 achievements and mission index 3 show "x8".
		// "N0" adds group separators with no decimals.
		TotalMultiplierLabel.text = "x" + (AchievementData.CompletedAchievements() + Mission.CurrentMissionIndex).ToString("N0");
	}
	
	void PlayButtonOnClick(object sender, EventArgs e)
	{
		if ( !NMenuManager.Manager.MissionsAnimating && !m_Animating ) {
			Flurry.TrackEvent("PlayGame", "Missions", "Location");
			Flurry.TrackEvent("MissionNav", "Play", "Button");
			AudioManager.Manager.PlaySound(AudioManager.Manager.MenuBongoTry);
			// This menu is popped before the game starts, so the game isn't launched with the
			// missions panel still on the menu stack.
			StartCoroutine(AnimatedHide(delegate { NMenuManager.Manager.PopMenu(); NMenuManager.Manager.PlayGame(); }));
		}
	}

	void AchievementsButtonOnClick(object sender, EventArgs e)
	{
		if ( !NMenuManager.Manager.MissionsAnimating && !m_Animating ) {
			Flurry.TrackEvent("MissionNav", "Achievements", "Button");
			AudioManager.PlayMenuForward();
			StartCoroutine(AnimatedHide(delegate { NMenuManager.Manager.DisplayAchievementsMenu(); }));
		}
	}

	void BackButtonOnClick(object sender, EventArgs e)
	{
		if ( !NMenuManager.Manager.MissionsAnimating && !m_Animating ) {
			Flurry.TrackEvent("MissionNav", "Back", "Button");
			AudioManager.PlayMenuBack();
			StartCoroutine(AnimatedHide(delegate { NMenuManager.Manager.PopMenu(); }));
		}
	}
	
	public override void OnBackButtonPressed()
	{
		// The handler ignores its arguments, so passing nulls is enough for the device back button
		// to behave like the on-screen back button.
		BackButtonOnClick(null, null);
	}
	
	public override string ToString()
	{
		return string.Format("Missions");
	}
}
