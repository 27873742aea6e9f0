/*
 * Base class for menu screens, sharing static toolkits and text objects across all menus. Buttons
 * made with the four-argument CreateButton are tracked, so Hide, Show and OnDestroy act on them
 * together; sprites from the other two creators are not tracked.
 */
using UnityEngine;
using System.Collections.Generic;

public class Menu  {
	
	protected bool _Hidden;
	
	
	public static UIToolkit MenuOverlayToolkit;
	
	
	public static UIToolkit DimboYellowToolKit;

	public static UIToolkit MenuToolKit;
	
	public static UIToolkit DimboWhiteSmall;
	public static UIToolkit DimboYellowSmall;
	
	public static UIText WhiteTextLarge;
	public static UIText WhiteTextSmall;
	public static UIText YellowTextLarge;
	public static UIText YellowTextSmall;
	
	private List<UISprite> m_UIList = new List<UISprite>();
	
	public Menu(){
	}
	
	public virtual void OnCreate(){
	}
	
	public virtual void Hide()
	{
		foreach(UISprite m in m_UIList){
			m.hidden = true;
		}
		Hidden = true;
	}
	
	public virtual void Show()
	{
		foreach(UISprite m in m_UIList){
			m.hidden = false;
		}
		
		Hidden = false;
	}
	
	public virtual void OnDestroy()
	{
		foreach (UISprite m in  m_UIList)
		{
			m.destroy();	
		}
		
		m_UIList.Clear();
		// After this the list is null, so calling Hide, Show or the tracked CreateButton again
		// throws.
		m_UIList = null;
	}
	
	public virtual void OnUpdate(){

	}
		
	public bool Hidden
	{
		get { return _Hidden; }
		set { if ( _Hidden != value) { _Hidden = value;}}
	}
	
	protected UIButton CreateButton( string normal, string press, int x, int y){
		UIButton sprite = UIButton.create(MenuToolKit, normal, press, x, y);
		m_UIList.Add(sprite);
		return sprite;
	}
	
	protected UIButton CreateButton( string normal, string press){
		UIButton sprite = UIButton.create(MenuToolKit, normal, press, 0, 0);
		return sprite;
	}
	
	/// <summary>
	/// Placed at 0,0 like the two-argument button; callers position it and clean it up themselves.
	/// </summary>
	protected UISprite CreateSprite( string name ){
		return MenuToolKit.addSprite(name,0 ,0);
	}
	
	
	
}
