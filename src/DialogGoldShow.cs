using UnityEngine;

/// <summary>
/// A reward card for a chest's gold or diamonds.
/// </summary>
public class DialogGoldShow : BaseDialog
{
    public UISprite icon;
    public UILabel label;

    public void setGoldDialogByMoney(int money)
    {
        icon.spriteName = "UI_jinBi_2";
        label.text = "" + money;
    }

    public void setGoldDialogByDiamond(int diamond)
    {
        icon.spriteName = "UI_zuanShi_2";
        label.text = "" + diamond;
    }
}
