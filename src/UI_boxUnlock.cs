/*
 * Runs the dialog for one chest slot. UI_main.boxOnClick calls showBox with the slot index, and
 * the open button then acts on MyGameData.playerChests at that index according to the chest's
 * state. Opening rolls and grants the rewards through Chest.openBox and hands the chest to
 * UI_newBox for display. It then adds the new parts to the main menu grids and empties the slot.
 */
using UnityEngine;

/// <summary>
/// The dialog of one chest slot. Its button starts unlocking a locked chest, opens an unlocking
/// chest for diamonds (free for the guide's chest) and opens a chest that is ready.
/// </summary>
public class UI_boxUnlock : BaseDialog
{
    public Transform openButton;
    public Transform exit;

    public static UI_boxUnlock instance;

    int slot;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UIEventListener.Get(openButton.gameObject).onClick = openClicked;
        UIEventListener.Get(exit.gameObject).onClick = exitClick;
        exit.gameObject.AddComponent<UI_ButtonPress>();
    }

    void exitClick(GameObject go)
    {
        closeScale(0.3f);
    }

    public void showBox(int slot0)
    {
        // The slot must be set before the open button is used, and it stays set after the dialog
        // closes.
        slot = slot0;
        openScale();
    }

    public void openClicked(GameObject go)
    {
        Chest chest = MyGameData.playerChests[slot];
        if (chest.state == BoxState.locked)
        {
            //同一时间只能解锁一个宝箱
            foreach (Chest other in MyGameData.playerChests)
            {
                if (other.state == BoxState.unlocking)
                {
                    return;
                }
            }
            chest.state = BoxState.unlocking;
            // One hour per level, plus one hour: key 9 is level 2 and takes 10800 seconds.
            chest.time = 3600 * (chest.key % 7 + 1);
        }
        else if (chest.state == BoxState.unlocking)
        {
            if (NewPlayerGuide.guideChest)
            {
                NewPlayerGuide.guideChest = false;
                openBox(chest);
            }
            else
            {
                //剩余时间每10分钟1钻石
                int price = Mathf.CeilToInt((float)chest.time / 600);
                // Example: 3000 seconds left costs 5 diamonds and 3001 seconds costs 6. With too
                // few diamonds the chest keeps unlocking and the dialog stays open.
                if (MyGameData.diamond < price)
                {
                    return;
                }
                MyGameData.addDiamond(-price);
                openBox(chest);
            }
        }
        else if (chest.state == BoxState.canBeOpened)
        {
            openBox(chest);
        }
        // Reached only when no early return was taken, so a refused unlock or purchase saves
        // nothing.
        MyPrefsControl.writePlayerChests();
        MyPrefsControl.writePlayerInfo();
    }

    void openBox(Chest chest)
    {
        chest.openBox();
        UI_newBox.instance.showNewRewardChest(ref chest);
        UI_main.instance.addNewItemToUI();
        // The slot gets a new empty Chest instead of a reset of the opened one, so the opened
        // object keeps its gold and diamond values.
        MyGameData.playerChests[slot] = new Chest(0, 0, BoxState.empty);
        closeScale(0.3f);
    }
}
