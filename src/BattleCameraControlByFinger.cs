using UnityEngine;

/// <summary>
/// On the battle camera. followMethod is the second test drive's camera, which halves the car's
/// turn toward the joystick in MyCarControler.
/// </summary>
public class BattleCameraControlByFinger : MonoBehaviour
{
    public static bool followMethod = false;

    void Start()
    {
        followMethod = AssembleCenter.cameraType == 1;
    }
}
