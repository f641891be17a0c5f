using UnityEngine;

/// <summary>
/// A reward card: the part's icon and its stage.
/// </summary>
public class DialogItemShow : BaseDialog
{
    public UISprite icon;
    public UILabel label;

    public void setDialogByData(PlayerItemData data)
    {
        icon.spriteName = MyGameData.totalCompData[data.typeId][1];
        label.text = "" + data.stage;
    }
}
