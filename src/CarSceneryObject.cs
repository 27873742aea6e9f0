/*
 * Holds two plain data records: a scenery GameObject with rotation, timer and speed values, and an
 * area spanning length and lean ranges with jump and duck flags.
 */
using UnityEngine;

public class CarSceneryObject
{
    public GameObject Mesh;
    public float Rotation = 0f;
    public float Timer = 0f;
    public float Speed = 1.0f;

    public CarSceneryObject( GameObject mesh )
    {
        Mesh = mesh;
    }
}

[System.Serializable]
public class CellCollisionArea
{
    public float LengthStart;
    public float LengthEnd;
    public float LeanStart;
    public float LeanEnd;
    public Color color;
    public bool  Jumpable;
    public bool  Duckable;
}
