using UnityEngine;

/// <summary>
/// On the battle camera. It keeps its start offset from the player's car; followMethod is the
/// second test drive's camera, which also turns the offset and its own yaw with the car's yaw and
/// halves the car's turn toward the joystick in MyCarControler.
/// </summary>
public class BattleCameraControlByFinger : MonoBehaviour
{
    public static bool followMethod = false;

    Vector3 offset;
    Quaternion startRotation;
    float startCarYaw;

    void Start()
    {
        followMethod = AssembleCenter.cameraType == 1;
        offset = transform.position - AssembleCenter.player.transform.position;
        startRotation = transform.rotation;
        startCarYaw = AssembleCenter.player.transform.eulerAngles.y;
    }

    void LateUpdate()
    {
        Quaternion turn = Quaternion.identity;
        if (followMethod)
        {
            turn = Quaternion.Euler(0, AssembleCenter.player.transform.eulerAngles.y - startCarYaw, 0);
        }
        transform.position = AssembleCenter.player.transform.position + turn * offset;
        transform.rotation = turn * startRotation;
    }
}
