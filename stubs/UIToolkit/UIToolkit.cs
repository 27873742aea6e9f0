// Stand-ins for the two UIToolkit types that GeneratedTypes.cs and IPositionable.cs name; the
// build uses none of their members.
public struct UIUVRect
{
}

public struct UIAnchorInfo
{
}
