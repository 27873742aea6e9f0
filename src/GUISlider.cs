/*
 * Turns horizontal touch positions into a 0-1 slider value inside a screen area scaled by
 * DrawingSettings; the two textures are only stored here.
 */
using UnityEngine;

[System.Serializable]
public class GUISlider  {

    public SmartTexture2D sliderTex;
	public SmartTexture2D thumbTex;
	
	Rect displayArea;
	public Rect targetRect;
	
	private float _sliderPos;
	
	public float paddingX = 80f;
	public float paddingY = 80f;
	
	public GUISlider(SmartTexture2D slider, SmartTexture2D thumb, Rect targetRect){
		
		sliderTex = slider;
		thumbTex = thumb;
		
		DrawingSettings.DetectDimensions();
		
		// Only y, width and height are scaled; callers pass x already in screen units.
		displayArea = new Rect( 
			targetRect.x,
			targetRect.y  * DrawingSettings.HeightMultiplier ,
			targetRect.width  * DrawingSettings.WidthMultiplier,
			targetRect.height * DrawingSettings.HeightMultiplier
		);
	}
	
	public float sliderPos{
		get{ return _sliderPos; }
		set{ _sliderPos = value; }
	}
	
	public void UpdateSlider (Vector2 touchData){
		
		// The hit area grows by half of paddingX and half of paddingY on every side, so touches
		// slightly outside the bar still register.
		Rect paddedSlider =  new Rect( new Vector2( displayArea.x - paddingX / 2f , displayArea.y - paddingY / 2f) ,  new Vector2( displayArea.width + paddingX, displayArea.height + paddingY ));
		
		if(paddedSlider.Contains(touchData)){
			
			
			// With x 100 and width 400, a touch at x 300 gives 0.5; one at x 80, inside the
			// padding, gives -0.05 and is clamped to 0.
			sliderPos = ( touchData.x - displayArea.x ) / displayArea.width;
			
			sliderPos = Mathf.Clamp( sliderPos ,0f, 1f);
		}
		
	}
}
