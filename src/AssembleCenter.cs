using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player's car, its parts and the three saved blueprints, and builds the car from a
/// blueprint.
/// </summary>
public class AssembleCenter
{
    public static GameObject player;
    public static GameObject car;
    public static GameObject body;
    public static GameObject enemy;
    public static List<GameObject> wheelsSelf = new List<GameObject>();
    public static CarComponent[] CarComponents;
    public static int holoNum = 0;

    //装配界面每个孔的物体
    public static GameObject[] hasPutItem = new GameObject[4];
    public static GameObject[] holo_ob = new GameObject[4];
    public static GameObject[] holo_ui = new GameObject[4];
    public static GameObject[] rePutItem = new GameObject[4];

    /// <summary>
    /// Each default blueprint has big tyres on both axles, an ability part (the thruster, the
    /// shovel, the launcher) and one weapon.
    /// </summary>
    public static BluePrint[] bluePrint = new BluePrint[]
    {
        new BluePrint(0, new int[] { 5, 5, 8, 12 }),
        new BluePrint(1, new int[] { 5, 5, 7, 17 }),
        new BluePrint(2, new int[] { 5, 5, 11, 25 })
    };
    public static BluePrint currentBluePrint = bluePrint[0];
    public static int currentBluePrintNum = 0;

    public static int quickSceneNum = 0;
    public static int cameraType = 0;
    public static bool bodySelected = false;
    public static GameObject movingItem;
    public static CarBodyInfo movingCarBodyInfo;
    public static int currentTypeID = -1;

    private static Color[] stageColors = new Color[]
    {
        Color.white, Color.green, Color.blue, new Color(0.6f, 0.2f, 0.8f), new Color(1f, 0.5f, 0f)
    };

    /// <summary>
    /// Makes "player" and its child "car" when missing, then puts the body and each hole's part
    /// under the car. A tyre gets a wheel on each side; every other part gets a CarComponent.
    /// Each hole gets a marker holo_i (no collider) and the body a click that puts the picked part.
    /// </summary>
    public static void createCarBySavedInfo(BluePrint bp)
    {
        if (player == null)
        {
            player = new GameObject("player");
        }
        if (car == null)
        {
            car = new GameObject("car");
            car.transform.parent = player.transform;
            car.transform.localPosition = Vector3.zero;
            car.transform.localRotation = Quaternion.identity;
        }

        int bodyTypeID = bp.getBodyTypeID();
        body = loadPart(MyGameData.totalCompData[bodyTypeID][1], Vector3.zero);
        body.name = "body";
        UIEventListener.Get(body).onClick = delegate(GameObject go) { putItem(-1); };

        wheelsSelf.Clear();
        holoNum = bp.getHoleNum();
        CarComponents = new CarComponent[holoNum];
        for (int i = 0; i < holoNum; i++)
        {
            Vector3 holePos = BluePrintControl.carBodyInfoSample[bodyTypeID].holePos[i];
            holo_ob[i] = new GameObject("holo_" + i);
            holo_ob[i].transform.parent = car.transform;
            holo_ob[i].transform.localPosition = holePos;
            int hole = i;
            UIEventListener.Get(holo_ob[i]).onClick = delegate(GameObject go) { putItem(hole); };
            hasPutItem[i] = null;

            int typeId = bp.getWeaponTypeID(i);
            if (typeId < 0)
            {
                continue;
            }
            string name = MyGameData.totalCompData[typeId][1];
            GameObject part = loadPart(name, holePos);
            hasPutItem[i] = part;
            if (MyGameData.getKindByTypeId(typeId) == "1")
            {
                wheelsSelf.Add(addWheel(part, -1));
                wheelsSelf.Add(addWheel(part, 1));
            }
            else
            {
                CarComponents[i] = new CarComponent(typeId, name, part);
            }
        }
        bodySelected = true;
    }

    /// <summary>
    /// Puts the picked part in a hole, or the picked body when hole is -1. Only on the edit screen
    /// and only where the kind fits: tyres on holes 0 and 1, accessories and weapons on holes 2
    /// and 3. A fit is saved in the current blueprint and the car is rebuilt.
    /// </summary>
    static void putItem(int hole)
    {
        if (MyGameData.currentScreen != MyScreen.edit || currentTypeID < 0)
        {
            return;
        }
        string kind = MyGameData.getKindByTypeId(currentTypeID);
        if (hole == -1 && kind == "0")
        {
            currentBluePrint.setBodyTypeID(currentTypeID);
        }
        else if ((hole == 0 || hole == 1) && kind == "1" || hole >= 2 && (kind == "2" || kind == "3"))
        {
            currentBluePrint.setWeaponTypeID(hole, currentTypeID);
        }
        else
        {
            return;
        }
        MyPrefsControl.writeBluePrints();
        destroyCurrentCar();
        createCarBySavedInfo(currentBluePrint);
    }

    static GameObject loadPart(string name, Vector3 localPos)
    {
        GameObject part = (GameObject)GameObject.Instantiate(Resources.Load("lingjian/" + name));
        part.name = name;
        part.transform.parent = car.transform;
        part.transform.localPosition = localPos;
        part.transform.localRotation = Quaternion.identity;
        setColorByStage(ref part, 0);
        return part;
    }

    static GameObject addWheel(GameObject tyre, float x)
    {
        GameObject wheel = new GameObject("wheel");
        wheel.transform.parent = tyre.transform;
        wheel.transform.localPosition = new Vector3(x, 0, 0);
        wheel.transform.localRotation = Quaternion.identity;
        return wheel;
    }

    public static void destroyCurrentCar()
    {
        for (int i = 0; i < car.transform.childCount; i++)
        {
            GameObject.Destroy(car.transform.GetChild(i).gameObject);
        }
        wheelsSelf.Clear();
        holoNum = 0;
    }

    public static void setItemLayer(ref GameObject go, string layerName)
    {
        int layer = LayerMask.NameToLayer(layerName);
        foreach (Transform tr in go.GetComponentsInChildren<Transform>())
        {
            tr.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// Stage % 5 picks white, green, blue, purple or orange.
    /// </summary>
    public static void setColorByStage(ref GameObject go, int stage)
    {
        foreach (Renderer r in go.GetComponentsInChildren<Renderer>())
        {
            r.material.color = stageColors[stage % 5];
        }
    }
}
