using UnityEngine;

/// <summary>
/// all menus will derive from this basic class
/// contains OnActive, OnResign, OnPush and OnPop - which are called when menus are activated etc.
/// OnUpdate - called every frame to handle button pressing etc
/// OnDraw - called every frame to draw stuff on the screen - always called after update. 
/// </summary>
public class MenuScreen{
	
	
	/// <summary>
	/// Static, so every screen shares the one fade texture; each push reassigns it from
	/// DrawingSettings.
	/// </summary>
	private static Texture2D m_FadeTexture;
	/// <summary>
	/// Captured at push time, so a resolution change after OnPush leaves the backdrop at the old
	/// size.
	/// </summary>
	private Rect m_ScreenRect;
	
	public MenuScreen(){
		
	}
	
	/// <summary>
	/// called when this menu is active again after another menu was pushed on top
	/// </summary>
	public virtual void OnActive(){
		
	}
	
	/// <summary>
	/// called when another menu is pushed on top of this one
	/// </summary>
	public virtual void OnResign(){
		
	}
	
	/// <summary>
	/// called when a new menu is active and pushed onto stack (placed on top)
	/// </summary>
	public virtual void OnPush(){
		// Subclasses overriding OnPush must call base.OnPush, or the fade texture and screen rect
		// stay unset.
		m_FadeTexture = DrawingSettings.FadeTexture;
		m_ScreenRect = new Rect(0,0,Screen.width,Screen.height);
	}
	
	/// <summary>
	/// called when the menu is poped off stack
	/// </summary>
	public virtual void OnPop(){
		
	}
	
	/// <summary>
	/// called every frame to create logic (buttonsPressed etc)
	/// </summary>
	public virtual void OnUpdate(){
		
	}
	
	/// <summary>
	/// called every frame after OnUpdate to draw stuff
	/// </summary>
	public virtual void OnDraw(){
		
	}
	
	/// <summary>
	/// when a menu screen is active
	/// this function is called to draw a black-ish faded background
	/// </summary>
	protected void DrawFadedBackground(){
		// Only valid after OnPush has run; before that the rect is empty and the texture may be
		// null.
		GUI.DrawTexture(m_ScreenRect, m_FadeTexture);
	}
}
