/*
 * Covers the main-scene menus: store tabs and purchases, chest opening and its summary, daily
 * bonus, options, the rate, sale and unlock dialogs, editor save slots and part placement, the
 * test drive, chest slots and the loading screen. Checks read label text, sprite names and object
 * activity alongside MyGameData and PlayerPrefs. Several tests Restart partway through to confirm
 * that what was saved is read back on the next launch. Purchases sent through billing are only
 * checked through the log line they write, and the currency stays unchanged.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    const string Store = "UI Root/store/";
    /// <summary>
    /// Completed with a slot number, as in Goods + "1" for the first slot.
    /// </summary>
    const string Goods = Store + "UI_gouMaiJieMian_diBan_da/UI_gouMaiJieMian_diBan_";

    [Fact]
    public void TopBarOpensAndClosesTheStore()
    {
        Load("scene_main");
        Tap("UI Root/up/diamond");
        // Opening the store moves the UI camera to y 5000, and back returns it to 0.
        Assert.Equal(5000, Find("UI Root/UI Camera").transform.position.y);
        Assert.True(UI_up.isOnStore);
        Assert.Equal(MyStoreManager.GoodsType.diamond, MyStoreManager.instance.currentGoodsType);
        Tap("UI Root/main/back");
        Assert.Equal(0, Find("UI Root/UI Camera").transform.position.y);
        Assert.False(UI_up.isOnStore);
        Assert.False(Find("UI Root/main/back").activeInHierarchy);
    }

    [Fact]
    public void StoreTabsBillingAndChestPurchase()
    {
        Load("scene_main");
        Tap("UI Root/up/gold");
        // The gold tab shows 5000 in the first slot's amount label, and tab type_1 shows 50 there.
        Assert.Equal("5000", Get<UILabel>(Goods + "1/UI_gouMaiJieMian_anNiu_1/Label_shuLiang").text);
        Tap(Store + "type_1");
        Assert.Equal("50", Get<UILabel>(Goods + "1/UI_gouMaiJieMian_anNiu_1/Label_shuLiang").text);
        Tap(Goods + "2");
        EngineHost.Run(1);
        // Tapping the second slot only logs the billing call for diamond_499, and diamonds stay at
        // 0.
        Assert.True(Logged("internalBilling(diamond_499)"));
        Assert.Equal(0, MyGameData.diamond);

        Tap(Store + "type_2");
        // The chest tab hides the fourth slot, and its price label is padded with spaces to "
        // 49".
        Assert.False(Find(Goods + "4").activeInHierarchy);
        Assert.Equal("   49", Get<UILabel>(Goods + "1/UI_gouMaiJieMian_anNiu_1/Label_qian").text);
        MyGameData.diamond = 100;
        Tap(Goods + "1");
        Assert.True(Logged("value:[store_golden]") && Logged("value:[store_s_golden]"));
        // Worked: 100 diamonds, minus the 49-diamond price, plus 10 diamonds from the chest,
        // leaves 61.
        Assert.Equal(100 - 49 + 10, MyGameData.diamond);
        // The chest yields five parts, and the item lists across the four kinds hold five cells in
        // total.
        Assert.Equal(5, MyGameData.currentBoxItemList.Count);
        int cells = 0;
        for (int kind = 0; kind < 4; kind++) cells += UI_main.instance.itemList[kind].Count;
        Assert.Equal(5, cells);
        Assert.True(Find("UI Root/newBox/boxDiban").activeInHierarchy);
    }

    [Fact]
    public void ChestWithoutEnoughDiamondsSwitchesToTheDiamondTab()
    {
        Load("scene_main");
        Tap("UI Root/up/gold");
        Tap(Store + "type_2");
        // Diamonds start at 0, so the third chest cannot be bought: the store switches to the
        // diamond tab with four slots and no items are given.
        Tap(Goods + "3");
        Assert.Equal(MyStoreManager.GoodsType.diamond, MyStoreManager.instance.currentGoodsType);
        Assert.True(Find(Goods + "4").activeInHierarchy);
        Assert.Empty(MyGameData.currentBoxItemList);
    }

    [Fact]
    public void ChestRewardFlowEndsInTheSummary()
    {
        Load("scene_main");
        // Setting the new chest and the reward flag, then running one frame, starts the opening; a
        // type 2 chest queues three items.
        MyGameData.newChest = new Chest(2, 0, BoxState.canBeOpened);
        MyGameData.isNewBoxReaward = true;
        EngineHost.Frame();
        Assert.True(UI_newBox.isOpeningBox);
        Assert.Equal(3, MyGameData.currentBoxItemQueue.Count);
        Tap("UI Root/newBox/boxDiban");
        EngineHost.Run(3);
        // The item icon's sprite name is entry 1 of totalCompData for the first item's type id.
        Assert.Equal(MyGameData.totalCompData[MyGameData.currentBoxItemList[0].typeId][1], Get<UISprite>("UI Root/newBox/itemUI/icon").spriteName);
        // Three taps, one second apart, step through the items, and the summary then shows four
        // children with a gold label of 300.
        for (int i = 0; i < 3; i++)
        {
            Tap("UI Root/newBox/itemDiban");
            EngineHost.Run(1);
        }
        Transform summary = Find("UI Root/newBox/totalItemUI").transform;
        Assert.Equal(4, summary.childCount);
        Assert.Equal("300", summary.Find("goldShow/Label").GetComponent<UILabel>().text);
        // The first tap on the summary keeps the box open; a second tap 0.5 s later closes it and
        // hides the summary's first child.
        Tap("UI Root/newBox/itemDiban");
        Assert.True(UI_newBox.isOpeningBox);
        EngineHost.Run(0.5f);
        Tap("UI Root/newBox/itemDiban");
        Assert.False(UI_newBox.isOpeningBox);
        Assert.False(summary.GetChild(0).gameObject.activeInHierarchy);
    }

    [Fact]
    public void DailyBonusClaimsTodayOnce()
    {
        Load("scene_main");
        Assert.True(Find("UI Root/dailyBonus").activeInHierarchy);
        EngineHost.Frame();
        // Only day 0 is enabled. A second tap does not pay again, the claim saves BonusCount 0,
        // and GetBonusCount returns -1 afterwards.
        Assert.True(Get<UIButton>("UI Root/dailyBonus/UI_DAY_0").enabled);
        Assert.False(Get<UIButton>("UI Root/dailyBonus/UI_DAY_1").enabled);
        Tap("UI Root/dailyBonus/UI_DAY_0");
        Assert.Equal(100, MyGameData.money);
        Tap("UI Root/dailyBonus/UI_DAY_0");
        Assert.Equal(100, MyGameData.money);
        Assert.True(Find("UI Root/dailyBonus/UI_DAY_0/UI_duiHao").activeInHierarchy);
        Assert.Equal(0, PlayerPrefs.GetInt("BonusCount"));
        Assert.Equal(-1, Platform.GetBonusCount());
        Tap("UI Root/dailyBonus/close");
        Assert.False(Find("UI Root/dailyBonus").activeInHierarchy);

        // After a relaunch on the same day, money stays at 100 and the dialog does not open.
        Restart("scene_main");
        Assert.Equal(100, MyGameData.money);
        Assert.False(Find("UI Root/dailyBonus").activeInHierarchy);
    }

    [Fact]
    public void DailyBonusAfterTheFirstWeekUsesTheRoundTables()
    {
        // A count of 8 with the last claim one day ago puts the labels on the round table. Day 1
        // shows its tick, and claiming day 2 gives 200 money, no chest, and raises the count from
        // 8 to 9.
        PlayerPrefs.SetInt("BonusCount", 8);
        PlayerPrefs.SetString("BonusTime", (System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 86400).ToString());
        Restart("scene_main");
        EngineHost.Frame();
        Assert.Equal("" + MyDailyBonusManager.dailyRewardDiamondRound[1], Get<UILabel>("UI Root/dailyBonus/UI_DAY_1/UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").text);
        Assert.True(Find("UI Root/dailyBonus/UI_DAY_1/UI_duiHao").activeInHierarchy);
        Tap("UI Root/dailyBonus/UI_DAY_2");
        Assert.Equal(200, MyGameData.money);
        Assert.Empty(MyGameData.currentBoxItemList);
        Assert.Equal(9, PlayerPrefs.GetInt("BonusCount"));
    }

    [Fact]
    public void OptionsToggleAndAreKept()
    {
        Load("scene_main");
        Tap("UI Root/main/option");
        EngineHost.Run(0.5f);
        Tap("UI Root/option/music");
        Tap("UI Root/option/sound");
        // With both options off, the music label reads "OFF" and the sound icon switches sprite.
        Assert.Equal("OFF", Get<UILabel>("UI Root/option/music/Label").text);
        Assert.Equal("UI_yinXiao_guanBi", Get<UISprite>("UI Root/option/sound/icon").spriteName);
        Tap("UI Root/option/exit");
        EngineHost.Run(0.5f);
        Assert.False(Find("UI Root/option").activeInHierarchy);

        Restart("scene_main");
        // The relaunch reads both options as off, and turning music back on logs "music: m_main".
        Assert.False(MyGameData.MusicOn || MyGameData.SoundOn);
        Tap("UI Root/main/option");
        EngineHost.Frame();
        Assert.Equal("OFF", Get<UILabel>("UI Root/option/sound/Label").text);
        Tap("UI Root/option/music");
        Assert.True(MyGameData.MusicOn);
        Assert.True(Logged("music: m_main"));
    }

    [Fact]
    public void RateSaleAndUnlockDialogsOpenAndClose()
    {
        // Seeds the guide values that the guide tests reach at their last steps; with these, the
        // rate dialog opens on launch.
        PlayerPrefs.SetInt("currentStep", 14);
        PlayerPrefs.SetInt("currentAssembleStep", 5);
        Restart("scene_main");
        Assert.True(Find("UI Root/rate").activeInHierarchy);
        EngineHost.Run(0.5f);
        Tap("UI Root/rate/rate");
        Assert.True(Logged("internalRating"));
        EngineHost.Run(0.5f);
        Assert.False(Find("UI Root/rate").activeInHierarchy);

        Tap("UI Root/main/sale");
        EngineHost.Run(0.5f);
        // The sale countdown starts with "47:59:".
        Assert.StartsWith("47:59:", Get<UILabel>("UI Root/sales/time").text);
        Tap("UI Root/sales/buy");
        EngineHost.Run(0.5f);
        Assert.True(Logged("internalBilling(sale_1)"));
        Assert.False(Find("UI Root/sales").activeInHierarchy);

        Tap("UI Root/main/challenge");
        // Stage 1 opens the unlock dialog instead of the level list, while stage 0 shows level_0.
        Tap("UI Root/main/stage_1");
        Assert.True(Find("UI Root/unLockLevel").activeInHierarchy);
        Assert.False(Find("UI Root/main/level_0").activeInHierarchy);
        EngineHost.Run(0.5f);
        Tap("UI Root/unLockLevel/exit");
        EngineHost.Run(0.5f);
        Assert.False(Find("UI Root/unLockLevel").activeInHierarchy);
        Tap("UI Root/main/stage_0");
        Assert.True(Find("UI Root/main/level_0").activeInHierarchy);

        Restart("scene_main");
        // After a relaunch, the rate dialog does not open again.
        Assert.False(Find("UI Root/rate").activeInHierarchy);
    }

    [Fact]
    public void SaveSlotRebuildsTheCar()
    {
        Load("scene_main");
        // Slot 1 loads blueprint 1, building wuQi_duanJu_1 without wuQi_changJu_1. The chosen
        // slot's alpha becomes 1 and the other slot's 0.6.
        Press("UI Root/editor/save1", true);
        EngineHost.Frame();
        Assert.Equal(1, AssembleCenter.currentBluePrintNum);
        Assert.NotNull(GameObject.Find("player/car/wuQi_duanJu_1"));
        Assert.Null(GameObject.Find("player/car/wuQi_changJu_1"));
        Assert.Equal(1f, Get<UITexture>("UI Root/editor/save1").alpha);
        Assert.Equal(0.6f, Get<UITexture>("UI Root/editor/save0").alpha);

        // The battle scene gives peiJian_chanZi_1 a button with its icon sprite and a cdTime of 1.
        Load("scene_leiTai");
        Assert.Equal("UI_zhanDou_anNiu_chanZi_1", Get<UISprite>("UI Root/peiJian_chanZi_1/icon").spriteName);
        Assert.Equal(1f, Get<UI_battleButton>("UI Root/peiJian_chanZi_1").cdTime);
    }

    [Fact]
    public void PickedPartGoesOnTheCarWhereItFitsAndTheSlotKeepsIt()
    {
        // Seeds one owned part each in kinds 0, 1 and 3, of types 3, 6 and 20; grid_3 stays hidden
        // until kind_3 is tapped.
        PlayerPrefs.SetString("playerItem_0", "0,3,1");
        PlayerPrefs.SetString("playerItem_1", "0,6,1");
        PlayerPrefs.SetString("playerItem_3", "0,20,1");
        Restart("scene_main");
        Assert.False(Find("UI Root/main/items/grid_3").activeInHierarchy);
        Tap("UI Root/main/kind_3");
        Tap("UI Root/main/items/grid_3/20");
        Assert.Equal(20, AssembleCenter.currentTypeID);
        // Outside editor mode, tapping holo_3 places nothing.
        Tap("player/car/holo_3");
        Assert.Null(GameObject.Find("player/car/wuQi_jiaNongPao_1"));

        Tap("UI Root/main/editor");
        // In the editor, holo_0 does not take type 20, while holo_3 places it at (0, 0.8, -0.6).
        Tap("player/car/holo_0");
        Assert.Null(GameObject.Find("player/car/wuQi_jiaNongPao_1"));
        Tap("player/car/holo_3");
        Assert.Equal(new Vector3(0, 0.8f, -0.6f), GameObject.Find("player/car/wuQi_jiaNongPao_1").transform.localPosition);
        Assert.Null(GameObject.Find("player/car/wuQi_changJu_1"));
        // Type 6 from kind 1 does not replace the weapon on holo_3, but on holo_0 it puts a wheel
        // at (0, 0, 1.5).
        Tap("UI Root/main/kind_1");
        Tap("UI Root/main/items/grid_1/6");
        Tap("player/car/holo_3");
        Assert.NotNull(GameObject.Find("player/car/wuQi_jiaNongPao_1"));
        Tap("player/car/holo_0");
        Assert.Equal(new Vector3(0, 0, 1.5f), GameObject.Find("player/car/lunTai_xiaoLunTai_1").transform.localPosition);
        Tap("UI Root/main/kind_0");
        Tap("UI Root/main/items/grid_0/3");
        // Selecting body type 3 makes the moving body info the same object as
        // carBodyInfoSample[3]. Tapping the body switches to it and moves the weapon to (0, 0.6,
        // -0.9).
        Assert.Same(BluePrintControl.carBodyInfoSample[3], AssembleCenter.movingCarBodyInfo);
        Tap("player/car/body");
        Assert.Equal(3, AssembleCenter.currentBluePrint.getBodyTypeID());
        Assert.Equal(new Vector3(0, 0.6f, -0.9f), GameObject.Find("player/car/wuQi_jiaNongPao_1").transform.localPosition);

        // After one second of test driving, all four wheels touch the ground and the car rests
        // between heights 0.65 and 0.75.
        Press("UI Root/editor/test", true);
        EngineHost.Run(1);
        Assert.Equal(4, AssembleCenter.wheelsSelf.Count);
        Assert.All(AssembleCenter.player.GetComponentsInChildren<WheelControler>(), w => Assert.True(w.isTouchGround));
        Assert.InRange(AssembleCenter.player.transform.position.y, 0.65f, 0.75f);

        // The wheel survives the relaunch. Slot 1 then loads peiJian_chanZi_1, and slot 0 brings
        // back the edited weapon, so the slot kept the edit.
        Restart("scene_main");
        Assert.NotNull(GameObject.Find("player/car/lunTai_xiaoLunTai_1"));
        Press("UI Root/editor/save1", true);
        Restart("scene_main");
        Assert.NotNull(GameObject.Find("player/car/peiJian_chanZi_1"));
        Press("UI Root/editor/save0", true);
        Assert.NotNull(GameObject.Find("player/car/wuQi_jiaNongPao_1"));
    }

    [Fact]
    public void TestDriveTakesTheCarToTheTestScene()
    {
        Load("scene_main");
        GameObject car = AssembleCenter.player;
        Press("UI Root/editor/test2", true);
        EngineHost.Frame();
        // test2 loads changJing_leiTai and keeps the same car object, now with a MyCarControler.
        Assert.Equal("changJing_leiTai", EngineHost.loadedLevelName);
        Assert.Same(car, AssembleCenter.player);
        Assert.True(BattleCameraControlByFinger.followMethod);
        Assert.NotNull(car.GetComponent<MyCarControler>());
        // The joystick held to the right for one second turns the car between 20 and 180 degrees
        // of yaw.
        GameLogicControl.getInstance().isJoyStickPressed = true;
        GameLogicControl.getInstance().joyStickDir = new Vector2(1, 0);
        EngineHost.Run(1);
        float turned = car.transform.eulerAngles.y;
        Assert.InRange(turned, 20, 180);
        // The camera matches the car's yaw to one decimal and sits at (0, 11, -20) rotated by that
        // yaw, with x compared in whole units. Worked: at a yaw of 90 the rotated offset has x =
        // -20.
        Assert.Equal(turned, Camera.main.transform.eulerAngles.y, 1);
        Vector3 offset = Quaternion.Euler(0, turned, 0) * new Vector3(0, 11, -20);
        Assert.Equal(offset.x, Camera.main.transform.position.x - car.transform.position.x, 0);
    }

    [Fact]
    public void ChestSlotUnlocksAndOpensForDiamonds()
    {
        Load("scene_main");
        // Slot 1 is a locked type 1 chest. Open starts unlocking with the label "01:59:59", and a
        // second open with no diamonds leaves it unlocking.
        MyGameData.playerChests[1] = new Chest(1, 0, BoxState.locked);
        MyGameData.playerChests[2] = new Chest(0, 0, BoxState.locked);
        Tap("UI Root/main/box");
        Tap("UI Root/main/box1");
        EngineHost.Run(0.5f);
        Tap("UI Root/boxUnlock/open");
        Assert.Equal(BoxState.unlocking, MyGameData.playerChests[1].state);
        Assert.Equal("01:59:59", Get<UILabel>("UI Root/main/box1").text);
        Tap("UI Root/boxUnlock/open");
        Assert.Equal(BoxState.unlocking, MyGameData.playerChests[1].state);

        // With 20 diamonds the instant open costs 12, leaving 8; the slot empties and two items
        // are given.
        MyGameData.diamond = 20;
        Tap("UI Root/boxUnlock/open");
        Assert.Equal(8, MyGameData.diamond);
        Assert.Equal(BoxState.empty, MyGameData.playerChests[1].state);
        Assert.True(UI_newBox.isOpeningBox);
        Assert.Equal(2, MyGameData.currentBoxItemList.Count);

        EngineHost.Run(0.5f);
        // Once slot 1 is emptied, open on slot 2 starts it unlocking.
        Tap("UI Root/main/box2");
        EngineHost.Run(0.5f);
        Tap("UI Root/boxUnlock/open");
        Assert.Equal(BoxState.unlocking, MyGameData.playerChests[2].state);
    }

    [Fact]
    public void LoadingScreenFillsThenLoadsTheNextScene()
    {
        MyGameData.nextScene = MyGameData.NextScene.battle_2;
        Load("scene_loading");
        // With battle_2 next, the bar is 400 to 500 wide after 0.6 s, and scene_feiChuan is loaded
        // after 1.1 s in total.
        EngineHost.Run(0.6f);
        Assert.InRange(Get<UISprite>("UI Root/bar").width, 400, 500);
        EngineHost.Run(0.5f);
        Assert.Equal("scene_feiChuan", EngineHost.loadedLevelName);
    }
}
