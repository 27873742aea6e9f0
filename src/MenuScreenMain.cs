using UnityEngine;

/// <summary>
/// main menu screen
/// this is the first menu the player will encounter in the game. 
/// </summary>
public class MenuScreenMain : MenuScreen {
	
	public csTempleRun TempleRunObject;	
			
	public Texture2D tex_Logo;
	public GUIStyle style_PlayButton;
	public GUIStyle style_StatsButton;
	public GUIStyle style_OptionsButton;
	public GUIStyle style_StoreButton;
	public GUIStyle style_MoreCoinsButton;
		
	public float m_ButtonXPos;
	public float m_ButtonWidth;
	public float m_ButtonHeight;
	public float m_ButtonTargetWidth = 410f;
	public float m_ButtonTargetHeight = 122f;
		
	/// <summary>
	/// check if a button is pressed of a certain size
	/// </summary>
	/// <returns><c>true</c>, if button is pressed, <c>false</c> otherwise.</returns>
	/// <param name="height">ypos</param>
	/// <param name="buttonStyle">button texture</param>
	private bool ButtonPressed(float height, GUIStyle buttonStyle){
		// Only the y position is scaled by HeightMultiplier here; x, width and height were already
		// scaled in OnPush.
		return GUI.Button(new Rect(m_ButtonXPos, height*DrawingSettings.HeightMultiplier, m_ButtonWidth,m_ButtonHeight), string.Empty, buttonStyle);			
	}
	
	/// <summary>
	/// function is called once when the main menu screen is pushed
	/// we compute the buttons' dimensions to coalesce with the current dimensions of the current device
	/// </summary>
	public override void OnPush(){
		//compute button xpos and dimensions to coalesce with current resolution and make sure buttons are nicely placed
		m_ButtonXPos = Screen.width / 2 - (m_ButtonTargetWidth / 2) * DrawingSettings.WidthMultiplier;
		// Height is scaled by WidthMultiplier too, keeping the 410 by 122 aspect ratio on any
		// screen.
		m_ButtonWidth = m_ButtonTargetWidth * DrawingSettings.WidthMultiplier;				
		m_ButtonHeight = m_ButtonTargetHeight * DrawingSettings.WidthMultiplier;
		// Called last so the base can set the fade texture and screen rect after the button sizes.
		base.OnPush();
	}	
	
	/// <summary>
	/// draw main menu options every frame.
	/// a fix ypos is assigned to the first button, and "since all buttons are of the same size"
	/// we space them by their height. 
	/// </summary>
	public override void OnDraw(){
		//draw the logo in the center of the top screen
		GUI.DrawTexture(new Rect(Screen.width/2 - tex_Logo.width/2, 0, tex_Logo.width, tex_Logo.height), tex_Logo);
		
		// Unscaled y positions, which ButtonPressed scales; the step takes the scaled m_ButtonHeight
		// back to unscaled units first. With multiplier 1 the second button sits at 265 + 124 = 389.
		float tempPosY = 265;
		float spacing = 2;
		
		//draw buttons in the center of the main screen		
		if(ButtonPressed(tempPosY, style_PlayButton))
		{						
			// Runs on the frame the button is released, as GUI.Button reports a click only then.
			TempleRunObject.StartNewGame();
		}
		if(ButtonPressed(tempPosY + (m_ButtonHeight/DrawingSettings.HeightMultiplier+spacing)*1,style_StatsButton))
		{
				
		}
		if(ButtonPressed(tempPosY + (m_ButtonHeight/DrawingSettings.HeightMultiplier+spacing)*2,style_OptionsButton))
		{
		}
		if(ButtonPressed(tempPosY + (m_ButtonHeight/DrawingSettings.HeightMultiplier+spacing)*3,style_StoreButton))
		{
		}
		if(ButtonPressed(tempPosY + (m_ButtonHeight/DrawingSettings.HeightMultiplier+spacing)*4,style_MoreCoinsButton))
		{
		}
		
		//always call base function
		base.OnDraw();
	}
}
