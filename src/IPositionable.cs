using UnityEngine;


    /// <summary>
    /// all UI objects that support positioning will inherit this interface
    /// </summary>
    public interface IPositionable
    {
        float width { get; }
        float height { get; }
        Vector3 position { get; set; }
        /// <summary>
        /// Settable, so implementers must store the anchor they are given.
        /// </summary>
        UIAnchorInfo anchorInfo { get; set; }
    }
