/// <summary>
/// A saved car: its body type and one part type per hole of that body, -1 for an empty hole.
/// </summary>
public class BluePrint
{
    private int bodyTypeID;
    private int[] holeTypeIDs;

    public BluePrint(int bodyTypeID0, int[] holeTypeIDs0)
    {
        bodyTypeID = bodyTypeID0;
        holeTypeIDs = holeTypeIDs0;
    }

    public int getBodyTypeID()
    {
        return bodyTypeID;
    }

    public void setBodyTypeID(int bodyTypeID0)
    {
        bodyTypeID = bodyTypeID0;
    }

    public int getHoleNum()
    {
        return holeTypeIDs.Length;
    }

    public int getWeaponTypeID(int hole)
    {
        return holeTypeIDs[hole];
    }

    public void setWeaponTypeID(int hole, int typeId)
    {
        holeTypeIDs[hole] = typeId;
    }
}
