/*
 * Shows the achievements screen. Start binds the buttons and finds each row's icon and labels.
 * Show marks each icon earned or disabled by comparing progress with goal, fills the player stats
 * and slides the button group up from y = -240, then sends achievements to the game center
 * service. The m_Animating flag, set by both slide coroutines, makes the back and game center
 * buttons ignore taps while a slide runs. Back slides the group down and pops the menu only after
 * the tween ends.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class MenuAchievements : IMenu {
    public ButtonEventHandler BackButton;
    public ButtonEventHandler GameCenterButton;
    public UILabel BestScore;
    public UILabel MostCoins;
    public UILabel FarthestDistance;
    public UILabel TotalCoins;
    public UILabel TotalDistance;
    public UIPanel ScrollPanel;
    public GameObject ButtonParentObject;

    /// <summary>
    /// True while either slide coroutine runs; AnimatedHide clears it only after the wait and the
    /// pop.
    /// </summary>
    private bool m_Animating = false;

    /// <summary>
    /// Holds the widgets of one achievement row; Start replaces Icon, Title and Desc with children
    /// found under ParentObject.
    /// </summary>
    [Serializable]
    public class AchievementTab
    { 
        public GameObject ParentObject;
        public UISprite Icon;
        public UILabel Title;
        public UILabel Desc;
    }
    
    //array of achievements that we'll use to easily set data.
    public AchievementTab[] Achievements;		
    /// <summary>
    /// Local positions applied to every row's children in Start, so all rows share one layout.
    /// </summary>
    private static Vector3 AchievementIconPos = new Vector3(-90, 0, 0);
    private static Vector3 AchievementTitlePos = new Vector3(-90, 14.5f, 0);
    private static Vector3 AchievementDescPos = new Vector3(-86, -15.5f, 0);
    
    // Use this for initialization
    void Start () {		
        //set the click event handler for the buttons
        BackButton.GetComponent<ButtonEventHandler>().onTouchUpInside += BackButtonOnClick;
        GameCenterButton.GetComponent<ButtonEventHandler>().onTouchUpInside += GameCenterButtonOnClick;
        
        //setup the sprites/labels for the achievements.
        for (int i = 0; i < Achievements.Length; ++i)
        {
            AchievementTab achievement = Achievements[i];
            // A row without a parent is logged and skipped, keeping whatever widgets the inspector
            // gave it.
            if (achievement.ParentObject != null)
            {
                achievement.Icon = achievement.ParentObject.transform.FindChild("AchievementIcon").gameObject.GetComponent<UISprite>();			
                achievement.Icon.transform.localPosition = AchievementIconPos;
                achievement.Title = achievement.ParentObject.transform.FindChild("Title").gameObject.GetComponent<UILabel>();
                achievement.Title.transform.localPosition = AchievementTitlePos;
                achievement.Desc = achievement.ParentObject.transform.FindChild("Desc").gameObject.GetComponent<UILabel>();	
                achievement.Desc.transform.localPosition = AchievementDescPos;
            }
            else
            {
                AVDebug.LogError("Achievement [" + i.ToString() + "] parent object null!!!!");
            }
        }
    }
    
    public override void Show() {
        //update the images based on progress
        for (int i = 0; i < Achievements.Length; ++i) {	    
            AchievementData.Achievement achievementData = AchievementData.Achievements[i];
            if(achievementData.Progress >= achievementData.Goal) {
                Achievements[i].Icon.spriteName = "achievement-icon2";
            } else {
                Achievements[i].Icon.spriteName = "achievement-icon-disabled";
            }
        }
        
        // N0 adds group separators and drops decimals for the current culture, so 12345 becomes
        // 12,345 under en-US; distances get an m suffix.
        BestScore.text = PlayerData.BestScore.ToString("N0");
		MostCoins.text = PlayerData.MostCoins.ToString("N0");
		FarthestDistance.text = PlayerData.FurthestDistance.ToString("N0") + "m";
		TotalCoins.text = PlayerData.TotalCoins.ToString("N0");
		TotalDistance.text = PlayerData.TotalDistance.ToString("N0") + "m";
        
        base.Show();
        StartCoroutine(AnimatedShow());
        AchievementData.SendAchievementsToGameCenter();

        // The leaderboard button is shown only in Amazon builds, reskinned with the gamecircle
        // sprites for all three states; otherwise it is hidden.
        if (GameConstants.CompileForAmazonAppStore) {
            NGUITools.SetActive(GameCenterButton.gameObject, true);
            UIImageButton button = GameCenterButton.GetComponent<UIImageButton>();
            button.normalSprite = "button-gamecircle";
            button.hoverSprite = "button-gamecircle";
            button.pressedSprite = "button-gamecircle-press";
            button.GetComponentInChildren<UISprite>().spriteName = "button-gamecircle";
        } else {
            NGUITools.SetActive(GameCenterButton.gameObject, false);
        }
    }
    
    private IEnumerator AnimatedShow() {
        m_Animating = true;
        
        // Resets to the off-screen start each time so the slide replays on every Show.
        ButtonParentObject.transform.localPosition = new Vector3(0f, -240f, 0f);
        AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, new Vector3(0, 0, 0));
        
        yield return new WaitForSeconds(TWEEN_POSITION_TIME);
        m_Animating = false;
    }
    
    private IEnumerator AnimatedHide(System.Action finishAction) {
        m_Animating = true;
        AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, new Vector3(0, -240, 0));
        yield return new WaitForSeconds(TWEEN_POSITION_TIME);	
        // The menu is popped only after the slide finishes, and m_Animating stays true until then.
        finishAction();
        m_Animating = false;
    }
    
    private void BackButtonOnClick(object sender, EventArgs e) {
        // Ignores taps during either slide, so a repeated back tap cannot start a second hide.
        if (!m_Animating) {
            AudioManager.PlayMenuBack();
            StartCoroutine(AnimatedHide(delegate() {					
                NMenuManager.Manager.PopMenu();
            }));
        }
    }
    
    private void GameCenterButtonOnClick(object sender, EventArgs e) {
        if (!m_Animating) {
            AVGameCenterUnity.ShowLeaderboards();
            AudioManager.PlayMenuForward();
            Flurry.TrackEvent("OpenGameCenter", "Achievements", "Location");
        }
    }
    
    public override void OnBackButtonPressed() {
        BackButtonOnClick(null, null);
    }
    
    public override string ToString() {
        return string.Format("Achievements"); 
    }
}
