// Stand-ins for NGUI 2's widgets: UIWidget, UILabel, UISprite, UITexture, UIPanel and
// UIImageButton. They keep their text, sprite and alpha; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;

	public float alpha { get { return mAlpha; } set { mAlpha = value; } }
	/// <summary>The widget's size before its transform's scale.</summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = string.Empty;
	public string text { get { return mText; } set { mText = value ?? string.Empty; } }
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = string.Empty;
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIWidget
{
	[SerializeField] Material mMat;
	public Material material { get { return mMat; } set { mMat = value; } }
	public Texture mainTexture { get { return mMat != null ? mMat.mainTexture : null; } }
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	/// <summary>The clipped area: centre x, centre y, width, height.</summary>
	public Vector4 clipRange;
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}
