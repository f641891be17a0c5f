/*
 * Runs the main menu scene. Awake loads the saved game once through MyGameData.init and, if no car
 * exists yet, builds the player's car from the current blueprint. Start builds the part grids from
 * PlayerItemManager and wires the buttons. Update opens a chest flagged from the shop, moves the
 * guide on to step 11 once the guide chest's reward has closed, and refreshes the slot labels each
 * frame while the chest screen is showing. Changing screen only sets MyGameData.currentScreen and
 * the back button; loadBattle starts a battle and keeps the car alive across the scene load.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main menu: the part lists, the chest slots, the quick battle, the challenge stages and the
/// dialogs they open. Awake reads the saved game on the first start and shows the player's car.
/// </summary>
public class UI_main : MonoBehaviour
{
    public static UI_main instance;

    public UI_newBox ui_newBox;

    public Transform sailButton;
    public Transform quickButton;
    public Transform backButton;
    public Transform boxButton;
    public Transform editorButton;
    public Transform challengeButton;
    public Transform optionButton;

    /// <summary>
    /// One label per chest slot; a click on it opens that slot.
    /// </summary>
    public UILabel[] boxLabels = new UILabel[4];
    public Transform[] stage_tr;
    public Transform[] smallSamllChoose;
    public Transform[] chooseTypeButton = new Transform[4];
    public Transform[] itemGrid = new Transform[4];
    /// <summary>
    /// itemList[kind] holds the grid cells of one kind; addItemToUI inserts each cell at the index
    /// it is given.
    /// </summary>
    public List<Transform>[] itemList;

    public MyDailyBonusManager dailyBonus;
    public UI_option option;
    public UI_rate rate;
    public UI_sales sales;
    public UI_unLockLevel unLockLevel;
    public UI_boxUnlock boxUnlock;

    /// <summary>
    /// An index into chooseTypeButton and itemGrid; only that kind's grid is active.
    /// </summary>
    int currentKind = 0;
    /// <summary>
    /// Set by showSmallChallenge and used by clickSmallSmall to turn a button index into a level
    /// number.
    /// </summary>
    int challengeStage = 0;

    void Awake()
    {
        instance = this;
        if (!MyGameData.isInit)
        {
            MyGameData.init();
        }
        itemList = new List<Transform>[4];
        for (int i = 0; i < 4; i++)
        {
            itemList[i] = new List<Transform>();
        }
        // loadBattle keeps the car through DontDestroyOnLoad, so after a battle it still exists
        // and is not built again.
        if (AssembleCenter.player == null)
        {
            AssembleCenter.createCarBySavedInfo(AssembleCenter.currentBluePrint);
        }
    }

    void Start()
    {
        MyGameData.currentScreen = MyScreen.main;
        reConstructItemUI();

        UIEventListener.Get(quickButton.gameObject).onClick = startQuick;
        quickButton.gameObject.AddComponent<UI_ButtonPress>();
        UIEventListener.Get(boxButton.gameObject).onClick = delegate(GameObject go) { mainToBox(); };
        UIEventListener.Get(editorButton.gameObject).onClick = delegate(GameObject go) { mainToEditor(); };
        UIEventListener.Get(challengeButton.gameObject).onClick = startChallenge;
        UIEventListener.Get(optionButton.gameObject).onClick = delegate(GameObject go) { option.openScale(); };
        UIEventListener.Get(sailButton.gameObject).onClick = delegate(GameObject go) { sales.openScale(); };
        UIEventListener.Get(backButton.gameObject).onClick = backClick;
        for (int i = 0; i < 4; i++)
        {
            // All four labels share boxOnClick, which finds the slot by comparing the clicked
            // object.
            UIEventListener.Get(boxLabels[i].gameObject).onClick = boxOnClick;
            UIEventListener.Get(chooseTypeButton[i].gameObject).onClick = TypeChooseClick;
        }
        foreach (Transform tr in stage_tr)
        {
            UIEventListener.Get(tr.gameObject).onClick = showSmallChallenge;
        }
        foreach (Transform tr in smallSamllChoose)
        {
            UIEventListener.Get(tr.gameObject).onClick = clickSmallSmall;
            UIEventListener.Get(tr.gameObject).onPress = pressSmallSmall;
        }

        //促销按钮只在促销期间显示
        sailButton.gameObject.SetActiveRecursively(MyGameData.saleState == MyGameData.SaleState.viable);
        setBackButton();

        if (Platform.GetBonusCount() >= 0)
        {
            dailyBonus.gameObject.SetActiveRecursively(true);
        }
        //新手引导结束后评分一次
        if (NewPlayerGuide.currentStep == 14 && !NewPlayerGuide.isRateShown)
        {
            // The flag is saved before the dialog opens, so the rate dialog shows only once even
            // if the game quits right away.
            NewPlayerGuide.isRateShown = true;
            MyPrefsControl.writeNewPlayerGuide();
            rate.openScale();
        }
        AudioController.instance.play(AudioType.m_main);
    }

    void Update()
    {
        //促销买到的宝箱
        if (MyGameData.isNewBoxReaward)
        {
            MyGameData.isNewBoxReaward = false;
            // Opening grants and saves the parts and money. This chest sits in no slot, so no slot
            // is cleared.
            MyGameData.newChest.openBox();
            ui_newBox.showNewRewardChest(ref MyGameData.newChest);
            addNewItemToUI();
        }
        //引导宝箱的奖励关闭后进入第11步
        if (NewPlayerGuide.isPreStep11 && !UI_newBox.isOpeningBox)
        {
            NewPlayerGuide.instance.showStep11(null);
        }
        if (MyGameData.currentScreen == MyScreen.box)
        {
            for (int i = 0; i < 4; i++)
            {
                // Labels refresh only on the box screen, so on other screens their text is
                // whatever it was last set to.
                boxLabels[i].text = boxText(MyGameData.playerChests[i]);
            }
        }
    }

    string boxText(Chest chest)
    {
        // Fractions are dropped, so 59.9 seconds shows as 00:00:59.
        int second = (int)chest.time;
        switch (chest.state)
        {
            case BoxState.locked:
                return "LOCKED";
            case BoxState.unlocking:
                // Example: 3725 seconds gives 3725 / 3600 = 1, 3725 / 60 % 60 = 2 and 3725 % 60 =
                // 5, shown as 01:02:05. D2 pads to two digits but does not cut, so 100 hours shows
                // three digits.
                return string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second / 60 % 60, second % 60);
            case BoxState.canBeOpened:
                return "OPEN";
        }
        // Empty slots show no text.
        return "";
    }

    public void daily2MainUIChange()
    {
        dailyBonus.gameObject.SetActiveRecursively(false);
        MyGameData.currentScreen = MyScreen.main;
    }

    /// <summary>
    /// The cell is named by the part's typeId, which UI_lingjian reads back on a press.
    /// </summary>
    public void addItemToUI(int index, PlayerItemData data, ref List<Transform> list, ref Transform grid)
    {
        GameObject item = new GameObject("" + data.typeId);
        item.transform.parent = grid;
        item.transform.localScale = Vector3.one;
        // Cells are placed 110 units apart from the grid's origin, so index 3 sits at x 330.
        item.transform.localPosition = new Vector3(110 * index, 0, 0);
        item.AddComponent<UISprite>().spriteName = MyGameData.totalCompData[data.typeId][1];
        UI_lingjian lingjian = item.AddComponent<UI_lingjian>();
        UIEventListener.Get(item).onPress = lingjian.OnBtnPress;
        UIEventListener.Get(item).onClick = OnItemClick;
        // The list insert uses the same index as the position, so the list order follows the
        // indices the callers pass.
        list.Insert(index, item.transform);
    }

    public void addNewItemToUI()
    {
        foreach (PlayerItemData data in MyGameData.currentBoxItemList)
        {
            int kind = int.Parse(MyGameData.getKindByTypeId(data.typeId));
            // New parts are appended to the end of the grid, while PlayerItemManager puts them at
            // the head of its list. The grid order therefore differs from the data order until
            // reConstructItemUI rebuilds it.
            addItemToUI(itemList[kind].Count, data, ref itemList[kind], ref itemGrid[kind]);
        }
        updateChooseType();
    }

    public void reConstructItemUI()
    {
        for (int kind = 0; kind < 4; kind++)
        {
            foreach (Transform item in itemList[kind])
            {
                // Old cells are destroyed before the lists are cleared, so a rebuild does not
                // leave the previous cells in the grids.
                Destroy(item.gameObject);
            }
            itemList[kind].Clear();
            List<PlayerItemData> datas = MyGameData.playerItemManager.getDataListByType(kind);
            for (int i = 0; i < datas.Count; i++)
            {
                addItemToUI(i, datas[i], ref itemList[kind], ref itemGrid[kind]);
            }
        }
        updateChooseType();
    }

    public void TypeChooseClick(GameObject go)
    {
        // An object not in chooseTypeButton gives -1, which leaves every grid hidden.
        currentKind = System.Array.IndexOf(chooseTypeButton, go.transform);
        updateChooseType();
    }

    //只显示当前种类的零件
    public void updateChooseType()
    {
        for (int kind = 0; kind < 4; kind++)
        {
            itemGrid[kind].gameObject.SetActiveRecursively(kind == currentKind);
        }
    }

    public void OnItemClick(GameObject go)
    {
        // Reads back the typeId that addItemToUI used as the cell's name.
        AssembleCenter.currentTypeID = int.Parse(go.name);
    }

    public void mainToBox()
    {
        MyGameData.currentScreen = MyScreen.box;
        setBackButton();
    }

    public void mainToEditor()
    {
        MyGameData.currentScreen = MyScreen.edit;
        setBackButton();
    }

    public void startChallenge(GameObject go)
    {
        MyGameData.currentScreen = MyScreen.challengeChoose;
        setBackButton();
    }

    public void setBackButton()
    {
        backButton.gameObject.SetActiveRecursively(MyGameData.currentScreen != MyScreen.main);
    }

    void backClick(GameObject go)
    {
        // While the store is open, back closes only the store and leaves the screen unchanged.
        if (UI_up.isOnStore)
        {
            UI_up.instance.closeStore();
        }
        else
        {
            MyGameData.currentScreen = MyScreen.main;
            setBackButton();
        }
    }

    public void boxOnClick(GameObject go)
    {
        for (int i = 0; i < 4; i++)
        {
            if (boxLabels[i].gameObject == go)
            {
                boxUnlock.showBox(i);
            }
        }
    }

    public void startQuick(GameObject go)
    {
        if (NewPlayerGuide.currentStep == 3)
        {
            NewPlayerGuide.currentStep = 4;
            // Saved before the scene changes, so the guide comes back at step 4.
            MyPrefsControl.writeNewPlayerGuide();
        }
        loadBattle();
        // Runs after loadBattle, so it reports the scene just picked.
        Platform.Flurry_Quick_Game_Inter(AssembleCenter.quickSceneNum);
    }

    /// <summary>
    /// A random battle scene, reached through the loading scene; the player's car goes along.
    /// </summary>
    void loadBattle()
    {
        // Random.Range with int bounds leaves out the top value, so this is 0, 1 or 2, which maps
        // to battle_1, battle_2 or battle_3.
        AssembleCenter.quickSceneNum = Random.Range(0, 3);
        MyGameData.nextScene = (MyGameData.NextScene)(AssembleCenter.quickSceneNum + 1);
        // Without this, the car built in Awake would be destroyed along with the main scene.
        DontDestroyOnLoad(AssembleCenter.player);
        Application.LoadLevel("scene_loading");
    }

    /// <summary>
    /// A stage above the player's own stage shows the unlock dialog instead of its levels.
    /// </summary>
    public void showSmallChallenge(GameObject go)
    {
        int stage = System.Array.IndexOf(stage_tr, go.transform);
        // Stages from 0 up to MyGameData.stage are open; any higher stage shows the unlock dialog
        // and leaves challengeStage unchanged.
        if (stage > MyGameData.stage)
        {
            unLockLevel.openScale();
            return;
        }
        challengeStage = stage;
        foreach (Transform tr in smallSamllChoose)
        {
            tr.gameObject.SetActiveRecursively(true);
        }
    }

    public void clickSmallSmall(GameObject go)
    {
        // Example: with 5 buttons, challengeStage 2 and the fourth button (index 3) give level 2 *
        // 5 + 3 = 13.
        int level = challengeStage * smallSamllChoose.Length + System.Array.IndexOf(smallSamllChoose, go.transform);
        MyGameData.currentScreen = MyScreen.challenge;
        Platform.Flurry_LevelTotalPlay(level);
        loadBattle();
    }

    public void pressSmallSmall(GameObject go, bool pressed)
    {
        // A pressed button shrinks to 90% in 0.1 seconds and grows back on release.
        TweenScale.Begin(go, 0.1f, pressed ? Vector3.one * 0.9f : Vector3.one);
    }
}
