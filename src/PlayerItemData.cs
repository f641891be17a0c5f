/// <summary>
/// One part the player owns: typeId indexes MyGameData.totalCompData and stage is its quality.
/// </summary>
public class PlayerItemData
{
    public int item_id;
    public int typeId;
    public int stage;

    public PlayerItemData(int item_id0, int typeId0, int stage0)
    {
        item_id = item_id0;
        typeId = typeId0;
        stage = stage0;
    }
}
