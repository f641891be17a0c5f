/*
 * Checks single pieces of game logic: chest rewards and the unlock timer, DoodlePref values across
 * a Reset(true), the item panel's clip offset, and a gun component in a scene built in code.
 */
using UnityEngine;
using Xunit;

public class PieceTests : GameTest
{
    const float TwoDays = 2 * 24 * 3600;

    [Fact]
    public void ChestGivesItsLevelInPartsAndItsTierInStages()
    {
        // Type 2 * 7 + 3 = 17 gives four parts at stages 10 to 13 and 1200 gold, with the gold
        // already saved as "money".
        Chest chest = new Chest(2 * 7 + 3, 0, BoxState.canBeOpened);
        chest.openBox();
        Assert.Equal(4, MyGameData.currentBoxItemList.Count);
        Assert.All(MyGameData.currentBoxItemList, item => Assert.InRange(item.stage, 10, 13));
        Assert.Equal(new[] { 1200, 0 }, new[] { chest.gold, chest.diamond });
        Assert.Equal(1200, PlayerPrefs.GetInt("money"));

        // Type 6 adds seven parts to the list and queues 11 items at stages 0 to 4. It gives 30
        // diamonds, and 4 + 7 = 11 parts are owned across the four kinds.
        Chest legend = new Chest(6, 0, BoxState.canBeOpened);
        legend.openBox();
        Assert.Equal(7, MyGameData.currentBoxItemList.Count);
        Assert.Equal(11, MyGameData.currentBoxItemQueue.Count);
        Assert.All(MyGameData.currentBoxItemList, item => Assert.InRange(item.stage, 0, 4));
        Assert.Equal(30, MyGameData.diamond);
        int owned = 0;
        for (int kind = 0; kind < 4; kind++) owned += MyGameData.playerItemManager.getDataListByType(kind).Count;
        Assert.Equal(11, owned);

        // A locked chest keeps its 5 s. Once it is unlocking, 10 s stop the timer at 0 and make
        // the chest openable.
        Chest locked = new Chest(0, 5, BoxState.locked);
        locked.decreaseTime(10);
        Assert.Equal(5, locked.time);
        locked.state = BoxState.unlocking;
        locked.decreaseTime(10);
        Assert.Equal(BoxState.canBeOpened, locked.state);
        Assert.Equal(0, locked.time);
    }

    [Fact]
    public void DoodlePrefKeepsItsValuesAndTheSaleWindow()
    {
        DoodlePref pref = DoodlePref.Instance;
        Assert.True(pref.isFirstOpen);
        // A fresh sale window is within 5 s of two days.
        Assert.InRange(pref.GetTimeOnSaleLeft(), TwoDays - 5, TwoDays);
        pref.AddCoins(30);
        pref.SetOnSaleBuyCount(2);
        pref.IsMusicOn = false;
        pref.Score = 5;

        EngineHost.Reset(true);
        pref = DoodlePref.Instance;
        Assert.False(pref.isFirstOpen);
        Assert.Equal(new[] { 30, 2, 5 }, new[] { pref.GetUserCoins(), pref.GetOnSaleBuyCount(), pref.Score });
        Assert.False(pref.IsMusicOn);
        Assert.True(pref.IsSoundOn);

        // An unreadable saved sale time starts a new two-day window.
        PlayerPrefs.SetString("timeOnSale", "broken");
        EngineHost.Reset(true);
        Assert.InRange(DoodlePref.Instance.GetTimeOnSaleLeft(), TwoDays - 5, TwoDays);
    }

    [Fact]
    public void ItemPanelClipFollowsItsDrag()
    {
        Load("scene_main");
        // Moving the panel to x = -200 gives a clip offset of x = 200.
        Find("UI Root/main/items").transform.localPosition = new Vector3(-200, 0, 0);
        EngineHost.Frame();
        Assert.Equal(200, Get<UIPanel>("UI Root/main/items").clipOffset.x);
    }

    [Fact]
    public void ElectromagneticGunFollowsItsEffect()
    {
        // Builds a scene in code holding only an effect and a gun. One frame later the gun has the
        // effect's position and its y rotation.
        EngineHost.RegisterScene("gun", () =>
        {
            GameObject effect = new GameObject("effect");
            effect.transform.position = new Vector3(1, 2, 3);
            effect.transform.rotation = Quaternion.Euler(0, 90, 0);
            new GameObject("gun").AddComponent<DianCiPaoControl>().effe = effect.transform;
        });
        Load("gun");
        Transform gun = GameObject.Find("gun").transform;
        Assert.Equal(new Vector3(1, 2, 3), gun.position);
        Assert.Equal(90, gun.localEulerAngles.y, 2);
    }
}
