// Stand-ins for the two UIToolkit types that GeneratedTypes.cs and IPositionable.cs name.
public struct UIUVRect
{
	public float x, y, width, height;
}

public struct UIAnchorInfo
{
	public UIxAnchor ParentUIxAnchor;
	public UIyAnchor ParentUIyAnchor;
	public UIxAnchor UIxAnchor;
	public UIyAnchor UIyAnchor;
	public float OffsetX;
	public float OffsetY;
}
