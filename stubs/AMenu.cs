// Stand-in for the ad SDK's menu: there is no ad network here, so it never reports its "yes"
// state and an ad request is only logged.
using UnityEngine;

public class AMenu
{
    public static AMenu mInstance = new AMenu();

    public bool isYes()
    {
        return false;
    }

    public void show_ad(int a, int b)
    {
        Debug.Log("AMenu show_ad " + a + " " + b);
    }
}
