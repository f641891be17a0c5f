using UnityEngine;

/// <summary>
/// Where a body's holes sit, in the car's local space. Holes 0 and 1 are the front and rear axles;
/// the others are on top.
/// </summary>
public class CarBodyInfo
{
    public Vector3[] holePos;

    public CarBodyInfo(Vector3[] holePos0)
    {
        holePos = holePos0;
    }
}
