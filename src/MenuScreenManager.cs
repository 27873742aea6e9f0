using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// manages menus in a stacked way
/// when a new menu is pushed onto the stack, the previous menu will lose focus and the new one takes over
/// when the new menu gets poped off the stack, the original menu will regain focus
/// contains multiple menus:
/// MenuScreenMain
/// MenuScreenGame
/// etc
/// </summary>
public class MenuScreenManager{
			
	/// <summary>
	/// The top of the stack is the only screen that gets OnUpdate and OnDraw.
	/// </summary>
	private Stack<MenuScreen> m_MenuStack = new Stack<MenuScreen>();
					
	public MenuScreenManager (){
		
	}
	
	/// <summary>
	/// registers a new screen with the menu handler.
	/// will assume focus, pushes old screen off of stack and places in back
	/// calls OnActive in new screen (new screen is active)
	/// </summary>
	/// <param name='screen'>screen.</param>
	public void RegisterScreen(MenuScreen screen){
		//resign first menu screen
		if( m_MenuStack.Count > 0 ){
			//resign this screen
			m_MenuStack.Peek().OnResign();		
		}
		//push new screen onto stack
		m_MenuStack.Push(screen);
		//push of menu screen has occured
		screen.OnPush();
	}
	
	/// <summary>
	/// destroys the active screen - any screen on top of the stack
	/// this way a previous screen can be reactivated
	/// </summary>
	public void DestroyScreen(){
		// Pop and Peek throw on an empty stack, so this needs at least two screens, one to remove
		// and one to reactivate.
		MenuScreen r = m_MenuStack.Pop();
		r.OnPop();
		//reactivate previous screen
		m_MenuStack.Peek().OnActive();
	}
	
	/// <summary>
	/// called from TempleRun main menu to update logic of latest active screen
	/// </summary>
	public void OnUpdate(){
		// Throws if no screen has been registered yet.
		m_MenuStack.Peek().OnUpdate();
	}
	
	/// <summary>
	/// called from TempleRun main menu to update GUI stuff of latest active menu
	/// </summary>
	public void OnDraw(){
		// Only the top screen draws, so a lower screen never shows under a pushed one unless the
		// top draws a backdrop.
		m_MenuStack.Peek().OnDraw();
		
	}	
}
