using System.Collections.Generic;

/// <summary>
/// The player's parts, one list per kind: 0 body, 1 tyre, 2 accessory, 3 weapon.
/// </summary>
public class PlayerItemManager
{
    private List<PlayerItemData>[] itemLists = new List<PlayerItemData>[4];

    public PlayerItemManager()
    {
        for (int i = 0; i < 4; i++)
        {
            itemLists[i] = new List<PlayerItemData>();
        }
    }

    public List<PlayerItemData> getDataListByType(int kind)
    {
        return itemLists[kind];
    }

    //新零件放在最前面
    public void addPlayerItemDataToListFromHead(ref PlayerItemData item, int kind)
    {
        itemLists[kind].Insert(0, item);
    }
}
