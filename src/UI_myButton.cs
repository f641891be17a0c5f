/*
 * Shrinks a button to 90% size over 0.1 seconds while it is pressed and tweens it back to full
 * size on release. Both paths start a TweenScale through TypeChooseIconScale.
 */
using UnityEngine;

public class UI_myButton : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void ButtonPress(GameObject button, bool isPressed)
    {
        if (isPressed)
        {

            TypeChooseIconScale(button.transform, 0.1f, new Vector3(0.9f, 0.9f, 0.9f));
        }
        else
        {
            TypeChooseIconScale(button.transform, 0.1f, Vector3.one);
        }
    }

    public void TypeChooseIconScale(Transform trMove, float duration, Vector3 scale)
    {
        TweenScale.Begin(trMove.gameObject, duration, scale);
    }
}
