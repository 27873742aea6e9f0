/// <summary>
/// Declares plain enums and data-only structs used by the UI code: animation properties, clipping
/// sides, precision units, slider layouts, text alignment and wrapping modes, anchors and texture
/// frame data.
/// </summary>
public enum UIAnimationProperty {
Position,
Scale,
EulerAngles,
Alpha,
Color,
}
public enum UIClippingPlane {
None,
Top,
Left,
Bottom,
Right,
}
public enum UIPrecision {
Percentage,
Pixel,
}
public enum UISliderLayout {
Horizontal,
Vertical,
}
public enum UITextAlignMode {
Left,
Center,
Right,
}
public enum UITextLineWrapMode {
None,
AlwaysHyphenate,
MinimumLength,
}
public enum UITextVerticalAlignMode {
Top,
Middle,
Bottom,
}
public struct UITextureInfo {
public UIUVRect uvRect;
public UnityEngine.Rect frame;
public UnityEngine.Rect spriteSourceSize;
public UnityEngine.Vector2 sourceSize;
public bool trimmed;
public bool rotated;
}
/// <summary>
/// Holds four integer indices and has no behaviour; what they index is set by the code that fills
/// them.
/// </summary>
public struct UIVertexIndex {
public int one;
public int two;
public int three;
public int four;
}
public enum UIxAnchor {
Left,
Right,
Center,
}
public enum UIyAnchor {
Top,
Bottom,
Center,
}
