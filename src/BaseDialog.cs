using UnityEngine;

/// <summary>
/// A dialog that pops open from zero scale and shrinks away when closed.
/// </summary>
public class BaseDialog : MonoBehaviour
{
    public bool isOpen = false;

    public void openScale()
    {
        gameObject.SetActiveRecursively(true);
        transform.localScale = Vector3.zero;
        TweenScale.Begin(gameObject, 0.3f, Vector3.one);
        isOpen = true;
    }

    /// <summary>
    /// Shrinks over 70% of the time given, then deactivates the dialog.
    /// </summary>
    public virtual void closeScale(float time)
    {
        BeforeClose();
        isOpen = false;
        TweenScale tween = TweenScale.Begin(gameObject, time * 0.7f, Vector3.zero);
        tween.SetOnFinished(() =>
        {
            gameObject.SetActiveRecursively(false);
        });
        AfterClose();
    }

    protected virtual void BeforeClose()
    {
    }

    protected virtual void AfterClose()
    {
    }
}
