/*
 * Gameplay menu screen whose empty OnDraw override puts nothing on screen.
 */
using UnityEngine;

public class MenuScreenGame : MenuScreen {

public GUIStyle StyleGameText;
string m_ScoreText;
Rect ScoreRect;


	public override void OnDraw(){   
	
	}
}
