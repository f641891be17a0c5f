using UnityEngine;

/// <summary>
/// Gives its button the press animation of UI_myButton.
/// </summary>
public class UI_ButtonPress : UI_myButton
{
    void Start()
    {
        UIEventListener.Get(gameObject).onPress += ButtonPress;
    }
}
