/*
 * A dialog whose exit button closes it by shrinking over 70% of 0.3 seconds (0.21 s) and
 * deactivating once the tween finishes.
 */
using UnityEngine;

public class UI_unLockLevel : BaseDialog {
    public Transform exit;
    public static UI_unLockLevel instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

        UIEventListener.Get(exit.gameObject).onClick = exitClick;
        exit.gameObject.AddComponent<UI_ButtonPress>();
    }

    void exitClick(GameObject go)
    {
        closeScale(0.3f);

    }
    public override void closeScale(float time)
    {
        BeforeClose();
        // isOpen turns false as soon as closing starts, before the shrink finishes.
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
