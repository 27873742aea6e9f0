/*
 * Draws a centred modal box with a title, body text and Yes/No buttons using Unity's
 * immediate-mode GUI, so DrawMessageBox must run on every GUI pass while the box is shown. A
 * pressed button runs its optional callback, then Close clears the MenuSys message box reference.
 */
using UnityEngine;

public class GUIMessageBox  {
	
	float width = 400f;
	float height = 400f;
	
	float buttonWidth = 200f;
	float buttonHeight = 60f;
	
	private GUITouchScrollButton.ButtonFunction OnYesPressed;
	private GUITouchScrollButton.ButtonFunction OnNoPressed;
	
	GUISkin m_Skin;
	string m_Title;
	string m_Text;
	
	public GUIMessageBox(string title, string text, GUITouchScrollButton.ButtonFunction yes, GUITouchScrollButton.ButtonFunction no, GUISkin skin){
		m_Skin = skin;
		OnYesPressed = yes;
		OnNoPressed = no;
		m_Title = title;
		m_Text = text;
	}
	
	public void DrawMessageBox(){
		
		GUI.skin = m_Skin;
		
		GUI.Box(new Rect(Screen.width / 2 - width / 2f, Screen.height / 2 - height / 2f, width, height), m_Title + "\n\n\n" + m_Text );
		
		
		// On a 1280x720 screen the box spans x 440-840 and y 160-560; both buttons sit at y 488,
		// Yes at x 440 and No at x 640, together filling the box width.
		if(GUI.Button(new Rect( Screen.width / 2 - width / 2f, Screen.height / 2 + height / 2f - buttonHeight * 1.2f , buttonWidth, buttonHeight ), "Yes")){
			
			if(OnYesPressed != null){
				OnYesPressed();
			}
			
			Close();
			
		}
		
		if(GUI.Button(new Rect( Screen.width / 2 - width / 2f + buttonWidth, Screen.height / 2 + height / 2f - buttonHeight * 1.2f , buttonWidth, buttonHeight ), "No")){
			
			if(OnNoPressed != null){
				OnNoPressed();
			}
			
			Close();
			
		}
	}
	
	private void Close(){
		MenuSys MenuSys = (MenuSys)Object.FindObjectOfType(typeof(MenuSys));
		
		if(MenuSys != null)
		{
			
			MenuSys.MessageBox = null;
		}
	}
	
}
