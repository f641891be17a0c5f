using UnityEngine;

/// <summary>
/// A reward chest. key is tier * 7 + level: the level (key % 7) picks the model
/// box/UI_baoXiang_level and the number of parts, the tier (key / 7) the parts' stage band.
/// </summary>
public class Chest
{
    public int key;
    public double time;//解锁剩余秒数
    public BoxState state;
    public int gold;
    public int diamond;

    public Chest(int key0, double time0, BoxState state0)
    {
        key = key0;
        time = time0;
        state = state0;
    }

    public void decreaseTime(double dt)
    {
        if (state == BoxState.unlocking)
        {
            time -= dt;
            if (time <= 0)
            {
                time = 0;
                state = BoxState.canBeOpened;
            }
        }
    }

    /// <summary>
    /// Gives level + 1 random parts, each with a stage of tier * 5 plus 0..4 but not above the
    /// level, then the chest's gold and diamonds, and saves.
    /// </summary>
    public void openBox()
    {
        int tier = key / 7;
        int level = key % 7;

        MyGameData.currentBoxItemList.Clear();
        for (int i = 0; i <= level; i++)
        {
            int typeId = Random.Range(0, MyGameData.totalCompData.Length);
            int kind = int.Parse(MyGameData.getKindByTypeId(typeId));
            int stage = tier * 5 + Random.Range(0, Mathf.Min(level, 4) + 1);
            PlayerItemData newitem = new PlayerItemData(MyGameData.playerItemManager.getDataListByType(kind).Count, typeId, stage);
            MyGameData.playerItemManager.addPlayerItemDataToListFromHead(ref newitem, kind);
            MyGameData.currentBoxItemList.Add(newitem);
            MyGameData.currentBoxItemQueue.Enqueue(newitem);
        }

        gold = 100 * (level + 1) * (tier + 1);
        diamond = level >= 4 ? 10 * (level - 3) : 0;
        MyGameData.addMoney(gold);
        MyGameData.addDiamond(diamond);
        MyPrefsControl.writePlayerItemData();
        MyPrefsControl.writePlayerInfo();
    }
}
