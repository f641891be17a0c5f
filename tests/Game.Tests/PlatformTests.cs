/*
 * Tests the Platform bridge and MyGameData timing and saving. Purchases pay out only on
 * OnPurchaseSuccess, and per-frame timers run down. Focus loss and quit save the chests, with the
 * time away counted from logOutTime. Saved values are read back, bonus days are counted, the SDK
 * test scene answers its buttons and keys, and a screenshot is written to a file. Now returns the
 * current Unix seconds, used to backdate the saved times.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
    static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

    /// <summary>
    /// A scene holding only a Platform component, for tests that need no menus.
    /// </summary>
    static void LoadPlatformOnly()
    {
        EngineHost.RegisterScene("platform", () => new GameObject("Platform").AddComponent<Platform>());
        Load("platform");
    }

    [Fact]
    public void PurchaseReachesTheGameOnlyThroughItsSuccessCall()
    {
        Load("scene_main");
        // Billing alone leaves money at 0 even after one second.
        Platform.Billing("coin_499");
        EngineHost.Run(1);
        Assert.Equal(0, MyGameData.money);

        // Success for coin_499 adds 13000 money, saves it, and turns on ads-free.
        Platform.Instance.OnPurchaseSuccess("coin_499");
        Assert.Equal(13000, MyGameData.money);
        Assert.Equal(13000, PlayerPrefs.GetInt("money"));
        Assert.True(Platform.IsAdsFree());
        // sale_1 adds 5000 money and 130 diamonds and puts the sale into cd. The next frame opens
        // a seven-part chest worth a further 700 money and 30 diamonds and hides the sale button.
        Platform.Instance.OnPurchaseSuccess("sale_1");
        Assert.Equal(new[] { 18000, 130 }, new[] { MyGameData.money, MyGameData.diamond });
        Assert.Equal(MyGameData.SaleState.cd, MyGameData.saleState);
        EngineHost.Frame();
        Assert.False(MyGameData.isNewBoxReaward);
        Assert.Equal(7, MyGameData.currentBoxItemList.Count);
        Assert.Equal(new[] { 18000 + 700, 130 + 30 }, new[] { MyGameData.money, MyGameData.diamond });
        Assert.False(Find("UI Root/main/sale").activeInHierarchy);
        Assert.True(UI_newBox.isOpeningBox);
    }

    [Fact]
    public void FixedUpdateRunsTheSaleChestFreeChestAndAdTimers()
    {
        Load("scene_main");
        // Each tiny timer runs out in the first frame. The sale enters cd near SaleCD, one free
        // chest is granted with its timer reset to 43200, and the free-box and ad-hiding flags are
        // set; the ad flag clears within the following second.
        MyGameData.currentSaleTime = 0.01f;
        MyGameData.playerChests[3] = new Chest(3, 0.03f, BoxState.unlocking);
        MyGameData.playerChests[2] = new Chest(6, 25200, BoxState.unlocking);
        MyGameData.freeChestTime = 0.01f;
        MyGameData.AdTime = 0.05f;
        EngineHost.Frame();
        Assert.Equal(MyGameData.SaleState.cd, MyGameData.saleState);
        Assert.InRange(MyGameData.currentSaleTime, MyGameData.SaleCD - 0.1f, MyGameData.SaleCD);
        Assert.False(Find("UI Root/main/sale").activeInHierarchy);
        Assert.Equal(1, MyGameData.freeChestNum);
        Assert.Equal(43200, MyGameData.freeChestTime);
        Assert.True(MyGameData.isNewFreeBoxReaward && MyGameData.hideADByTime);
        EngineHost.Run(1);
        Assert.Equal(BoxState.canBeOpened, MyGameData.playerChests[3].state);
        Assert.False(MyGameData.hideADByTime);
        // These asserts imply a 0.02 s frame step. The sale and chest timers lose that first frame
        // plus one second, while the free-chest timer, reset to 43200 during that frame, loses
        // only the second.
        Assert.Equal(MyGameData.SaleCD - 1.02, MyGameData.currentSaleTime, 2);
        Assert.Equal(43200 - 1.0, MyGameData.freeChestTime, 2);
        Assert.Equal(25200 - 1.02, MyGameData.playerChests[2].time, 2);

        // When the cd runs out, the sale becomes viable and its button shows again.
        MyGameData.currentSaleTime = 0.01f;
        EngineHost.Frame();
        Assert.Equal(MyGameData.SaleState.viable, MyGameData.saleState);
        Assert.True(Find("UI Root/main/sale").activeInHierarchy);
    }

    [Fact]
    public void FocusLossAndQuitSaveTheChestsAndTheAbsenceCountsThemDown()
    {
        Load("scene_main");
        MyGameData.playerChests[2] = new Chest(2, 1000, BoxState.unlocking);
        // Focus loss saves the chest as "2,1000,2". Backdating logOutTime by 600 s brings its time
        // to about 400 when focus returns, with a few seconds of slack.
        EngineHost.Focus(false);
        Assert.Equal("2,1000,2", PlayerPrefs.GetString("chest_2"));
        PlayerPrefs.SetString("logOutTime", (Now - 600).ToString());
        EngineHost.Focus(true);
        Assert.InRange(MyGameData.playerChests[2].time, 395, 401);

        // After a quit and 300 s away, the relaunch finds the chest still unlocking at about 400 -
        // 300 = 100 s.
        EngineHost.Quit();
        PlayerPrefs.SetString("logOutTime", (Now - 300).ToString());
        Restart("scene_main");
        Assert.Equal(BoxState.unlocking, MyGameData.playerChests[2].state);
        Assert.InRange(MyGameData.playerChests[2].time, 95, 101);
    }

    [Fact]
    public void WhatIsWrittenIsReadBackOnTheNextStart()
    {
        Load("scene_main");
        MyGameData.money = 7;
        MyGameData.diamond = 8;
        MyGameData.cup = 9;
        MyGameData.stage = 1;
        NewPlayerGuide.currentStep = 11;
        PlayerItemData item = new PlayerItemData(0, 9, 3);
        // Inserts the part at the head of kind 2, where it is read back as the first entry.
        MyGameData.playerItemManager.addPlayerItemDataToListFromHead(ref item, 2);
        MyPrefsControl.writePlayerInfo();
        MyPrefsControl.writeNewPlayerGuide();
        MyPrefsControl.writePlayerItemData();

        EngineHost.Reset(true);
        MyGameData.init();
        Assert.Equal(new[] { 7, 8, 9, 1 }, new[] { MyGameData.money, MyGameData.diamond, MyGameData.cup, MyGameData.stage });
        // The saved guide step comes back as lastStep.
        Assert.Equal(11, NewPlayerGuide.lastStep);
        PlayerItemData back = MyGameData.playerItemManager.getDataListByType(2)[0];
        Assert.Equal(new[] { 9, 3 }, new[] { back.typeId, back.stage });
        Assert.True(MyGameData.isInit);
    }

    [Fact]
    public void BonusCountFollowsTheDaysBetweenClaims()
    {
        // Before any Platform exists the count is -1, and with no claim yet it is 0. The first
        // SetBonusCount makes the count read -1, and a second claim on the same day leaves the
        // saved count at 0.
        Assert.Equal(-1, Platform.GetBonusCount());
        LoadPlatformOnly();
        Assert.Equal(0, Platform.GetBonusCount());
        Assert.Equal(-1, Platform.GetBonusAlreadyGot());
        Platform.SetBonusCount();
        Assert.Equal(-1, Platform.GetBonusCount());
        Platform.SetBonusCount();
        Assert.Equal(0, PlayerPrefs.GetInt("BonusCount"));

        // With the last claim two days ago, the count reads 1, and claiming saves 1.
        PlayerPrefs.SetString("BonusTime", (Now - 2 * 86400).ToString());
        EngineHost.Reset(true);
        LoadPlatformOnly();
        Assert.Equal(1, Platform.GetBonusCount());
        Platform.SetBonusCount();
        Assert.Equal(1, PlayerPrefs.GetInt("BonusCount"));
        Assert.Equal(-1, Platform.GetBonusCount());
    }

    [Fact]
    public void SdkTestAnswersItsButtonsAndKeys()
    {
        // One frame into the SDK test scene, fake loading is hidden, the small full-screen view
        // shows, "==== 0" is logged and the daily bonus dialog exists.
        Load("scene_sdkTest");
        EngineHost.Frame();
        Assert.True(Logged("internalHideFakeLoading"));
        Assert.True(Platform.IsFullScreenSmallShowing());
        Assert.True(Logged("==== 0"));
        Assert.NotNull(GameObject.Find("dialogDailyBonus"));
        // The button label is passed exactly as the scene draws it.
        EngineHost.ClickGui("Hide FulllScreenView");
        EngineHost.Frame();
        Assert.False(Platform.IsFullScreenSmallShowing());
        EngineHost.ClickGui("Show FeatureView");
        EngineHost.Frame();
        Assert.True(Logged("internalShowFeatureView"));

        // R opens the rate dialog. The first Escape removes the daily bonus dialog and logs its
        // callback, the second removes the rate dialog, and the third opens the exit dialog.
        EngineHost.KeyUp(KeyCode.R);
        EngineHost.Frame();
        Assert.NotNull(GameObject.Find("dialogRate"));
        EngineHost.KeyUp(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Null(GameObject.Find("dialogDailyBonus"));
        Assert.True(Logged("dialogDailyBonus onDestroy action callback!"));
        EngineHost.KeyUp(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Null(GameObject.Find("dialogRate"));
        EngineHost.KeyUp(KeyCode.Escape);
        EngineHost.Frame();
        Assert.NotNull(GameObject.Find("dialogExit"));
    }

    [Fact]
    public void ScreenshotIsWrittenAsAPng()
    {
        LoadPlatformOnly();
        string path = null;
        // The path stays null until a frame runs the coroutine.
        Platform.Instance.StartCoroutine(Platform.Instance.TakeScreenshot(null, p => path = p));
        Assert.Null(path);
        EngineHost.Frame();
        byte[] png = File.ReadAllBytes(path);
        // The file must start with these four bytes, and bytes 16 to 19 combined in big-endian
        // order must equal 960.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[0..4]);
        Assert.Equal(960, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
        Assert.True(Logged("showToastLong(Wait a moment"));
        File.Delete(path);
    }
}
