/*
 * A rating prompt: both buttons close it with a 0.3-second shrink, and the rate button also calls
 * Platform.Rating. When AMenu.mInstance.isYes() is true, Awake leaves instance unset and Start
 * wires no buttons.
 */
using UnityEngine;

public class UI_rate : BaseDialog
{
    public Transform rateButton;
    public Transform exit;

    public static UI_rate instance;

    void Awake () {
        if (AMenu.mInstance.isYes()) return;
        instance = this;
    
    }

    void Start()
    {
        if (AMenu.mInstance.isYes())
            return;
        UIEventListener.Get(exit.gameObject).onClick = exitClick;
        UIEventListener.Get(rateButton.gameObject).onClick = rateClick;
        rateButton.gameObject.AddComponent<UI_ButtonPress>();
        exit.gameObject.AddComponent<UI_ButtonPress>();
    }

    void exitClick(GameObject go)
    {
        closeScale(0.3f);

    }

    void rateClick(GameObject go)
    {
        closeScale(0.3f);
        Platform.Rating();
    }

    /// <summary>
    /// The shrink lasts 70% of time, so 0.21 s for 0.3. isOpen clears at once, deactivation waits
    /// for the tween, and AfterClose runs right after the tween starts.
    /// </summary>
    public override void closeScale(float time)
    {
        BeforeClose();
        isOpen = false;
        TweenScale tween = TweenScale.Begin(this.gameObject, time * 0.7f, Vector3.zero);
        tween.SetOnFinished(() =>
        {
            this.gameObject.SetActiveRecursively(false);
        });
        AfterClose();
    }


    void Update()
    {
    }


    protected override void BeforeClose()
    {
    }


    protected override void AfterClose()
    {
    }

}
