/*
 * Shows a costume advert popup that scales in, hides the banner advert and records in PlayerPrefs
 * that the popup for costumeName has been seen. The Store and Later buttons and the back button
 * each log an analytics event and pop this menu. Store then opens another menu, while Later and
 * Back only close.
 */
using System;
using System.Collections;

using UnityEngine;


public class BarbarianInfoPanel : IMenu
{
    public bool shouldShowBunnyInfo;
    /// <summary>
    /// Prefixes every analytics event and the PlayerPrefs key; with the default value the key is
    /// "GingerbreadPopup" and the close event is "CloseGingerbreadAd".
    /// </summary>
    public string costumeName = "Gingerbread";
    public GameObject ScaleParent;
    public ButtonEventHandler ButtonStore;
    public ButtonEventHandler ButtonLater;
    void Start()
    {
        ButtonStore.onTouchUpInside += ButtonStoreOnClick;
        ButtonLater.onTouchUpInside += ButtonLaterOnClick;
    }
    
    void ButtonStoreOnClick(object sender, EventArgs e)
    {
        Flurry.TrackEvent("Close" + costumeName + "Ad", "Store", "Choice");
        StartCoroutine(AnimatedHide(delegate{
            // Both branches pop this menu with false before opening the next one; the flag only
            // picks whether the Easter menu or the costume panel follows.
            if (shouldShowBunnyInfo) {
                NMenuManager.Manager.PopMenu(false);
                NMenuManager.Manager.Display7DaysEasterMenu();
            } else {
                NMenuManager.Manager.PopMenu(false);
                NMenuManager.Manager.DisplayCostumePanel(1);
            }
        }));
    }
    
    void ButtonLaterOnClick(object sender, EventArgs e)
    {
        Flurry.TrackEvent("Close" + costumeName + "Ad", "Cancel", "Choice");
        StartCoroutine(AnimatedHide(delegate{
            NMenuManager.Manager.PopMenu();
        }));
    }
    public override void Show ()
    {		
        base.Show ();
        Flurry.TrackEvent(costumeName + "AdvertShow");
        StartCoroutine(AnimatedShow());
        AVAdwhirlManager.Instance.HideAdvert();

        PlayerPrefs.SetInt(costumeName + "Popup", 1);
        PlayerPrefs.Save();
    }
    
    private IEnumerator AnimatedShow()
    {
        // Starts at a quarter size so the 0.75 s tween grows it to full scale; the coroutine only
        // waits out the tween.
        ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        TweenScale scaleTween = TweenScale.Begin(ScaleParent, 0.75f, Vector3.one);
        scaleTween.method = UITweener.Method.EaseInOut;
        
        yield return new WaitForSeconds(0.75f);
    }
    
    private IEnumerator AnimatedHide(System.Action finishAction)
    {
        // No animation runs here: finishAction is called at once, before the seen flag is saved
        // again.
        finishAction();
        PlayerPrefs.SetInt(costumeName + "Popup", 1);
        PlayerPrefs.Save();
        yield break;
    }
    
    void BackButtonOnClick(object sender, EventArgs e)
    {
        ButtonLaterOnClick(sender, e);
    }  
    public override void OnBackButtonPressed()
    {
        BackButtonOnClick(null, null);
    }
    public override string ToString ()
    {
        return string.Format ( "Character Advertisement" ); 
    }
}
