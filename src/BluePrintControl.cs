/*
 * Keeps each car body type's hole positions, which AssembleCenter reads by body type ID and hole
 * index to place the markers and parts under the car. Holes 0 and 1 lie front and back at body
 * height zero, and holes 2 and 3 sit raised.
 */
using UnityEngine;

public class BluePrintControl
{
    /// <summary>
    /// One per body type 0..4: tanKe, xieShi, chanChe, feiJi, taiTan.
    /// </summary>
    public static CarBodyInfo[] carBodyInfoSample = new CarBodyInfo[]
    {
        new CarBodyInfo(new Vector3[] { new Vector3(0, 0, 1.5f), new Vector3(0, 0, -1.5f), new Vector3(0, 0.8f, 0.6f), new Vector3(0, 0.8f, -0.6f) }),
        new CarBodyInfo(new Vector3[] { new Vector3(0, 0, 1.4f), new Vector3(0, 0, -1.4f), new Vector3(0, 0.7f, 0.8f), new Vector3(0, 0.7f, -0.4f) }),
        new CarBodyInfo(new Vector3[] { new Vector3(0, 0, 1.6f), new Vector3(0, 0, -1.6f), new Vector3(0, 0.9f, 0.5f), new Vector3(0, 0.9f, -0.7f) }),
        new CarBodyInfo(new Vector3[] { new Vector3(0, 0, 1.8f), new Vector3(0, 0, -1.8f), new Vector3(0, 0.6f, 0.9f), new Vector3(0, 0.6f, -0.9f) }),
        new CarBodyInfo(new Vector3[] { new Vector3(0, 0, 1.7f), new Vector3(0, 0, -1.7f), new Vector3(0, 1.1f, 0.7f), new Vector3(0, 1.1f, -0.7f) })
    };
}
