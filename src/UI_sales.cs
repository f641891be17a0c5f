/*
 * Runs a sale dialog. Every frame it shows MyGameData.currentSaleTime as hours, minutes and
 * seconds. Buy asks Platform.Billing for the coin SKU at index 12 and then closes the dialog with
 * the same shrink tween as exit.
 */
using UnityEngine;

public class UI_sales : BaseDialog
{
    public UILabel daojishi;

    public Transform exit;
    public Transform buy;

    public static UI_sales instance;

    public static bool preOpen = false;
    private void Awake()
    {
       
    }

    void Start()
    {
        // instance is set in Start, not Awake, so it stays null until this object's first frame.
        instance = this;

        UIEventListener.Get(exit.gameObject).onClick = exitClick;

        exit.gameObject.AddComponent<UI_ButtonPress>();

        UIEventListener.Get(buy.gameObject).onClick = buyClick;

        buy.gameObject.AddComponent<UI_ButtonPress>();
    }

    void exitClick(GameObject go)
    {

        closeScale(0.3f);

    }

    void buyClick(GameObject go)
    {
        buyItems();
    }

    public void buyItems()
    {
        Platform.Billing(Platform.coinSkus[12]);
        // The dialog closes as soon as billing is requested, without waiting for a result.
        closeScale(0.3f);
    }


    public override void closeScale(float time)
    {
        BeforeClose();

        isOpen = false;

        TweenScale ts = TweenScale.Begin(gameObject, time * 0.7f, new Vector3(0, 0, 0));
        ts.SetOnFinished(() =>
        {
            gameObject.SetActiveRecursively(false);

        });



        AfterClose();
    }
    // Update is called once per frame
    void Update()
    {

        // Example: 3725 s gives 1 hour, 2 minutes and 5 seconds, shown as "01:02:05"; hours are
        // not capped.
        int second = (int)MyGameData.currentSaleTime;
        int hour = second / 3600;
        int min = (second-hour*3600) / 60;
        int sec = (second-hour*3600-min*60);
 
        daojishi.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min,sec);

    }
    protected override void BeforeClose()
    {
    }

    protected override void AfterClose()
    {
        
    }
}
