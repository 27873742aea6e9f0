/*
 * Base for menu screens: Show and Hide switch the assigned Panel on and off, and subclasses
 * override them to add animation and back-button handling.
 */
using UnityEngine;

public class IMenu : MonoBehaviour
{		
    protected const float TWEEN_POSITION_TIME = .4F;
    protected const float TWEEN_SCALE_TIME = .35F;
    public bool RequiresShadowBackground = false;
    public bool RequiresCoinsShown = false;
    public bool RequiresCoinsGemsShown = false;
    public bool RequiresMissionPanel = false;
    public int CurrentCoinsOffset = 0;
    public int IPadCurrentCoinsOffset = 0;
    public int IOSCurrentCoinsOffset = -25;
    public int IPhone5CurrentCoinsOffset = 50;
    public int AmazonCurrentCoinsOffset = 0;
    public GameObject Panel;
    public float InAppPurchaseCheckDelay = -1f;

    public virtual void Show() {
        NGUITools.SetActive(Panel, true);		
    }	
    public virtual void Hide() {		
        NGUITools.SetActive(Panel, false);
    }

    /// <summary>
    /// Menus that can be backed out of override this; the default logs a warning and pauses the
    /// editor through Debug.Break.
    /// </summary>
    public virtual void OnBackButtonPressed() {
        AVDebug.LogWarning("IMenu: OnBackButtonPressed Not Implemented!!!");
        Debug.Break();
    }
    
    /// <summary>
    /// Reads only the Panel's own active flag, so it can report true while a parent object is
    /// inactive.
    /// </summary>
    public bool IsPanelShowing() 
    {
        return Panel.activeSelf;
    }

    public override string ToString() {
        return GetType().ToString();
    }    
}
