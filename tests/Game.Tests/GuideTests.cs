/*
 * Walks the new-player guide one overlay at a time under "UI Root/guide/", checking the saved
 * "currentStep" and "currentAssembleStep" values, the current screen and the battle state. Tests
 * that begin partway through the guide first seed PlayerPrefs and then Restart, so the launch
 * reads the seeded step.
 */
using UnityEngine;
using Xunit;

public class GuideTests : GameTest
{
    const string Guide = "UI Root/guide/";

    /// <summary>
    /// Taps the chest, waits 3 s, then taps the item panel twice with a 1.5 s pause, giving each
    /// animation time to finish before the next tap.
    /// </summary>
    static void OpenTheShownChest()
    {
        Tap("UI Root/newBox/boxDiban");
        EngineHost.Run(3);
        Tap("UI Root/newBox/itemDiban");
        EngineHost.Run(1.5f);
        Tap("UI Root/newBox/itemDiban");
    }

    [Fact]
    public void FirstGuideRunsFromStepTwoThroughTheFirstBattle()
    {
        Load("scene_main");
        Assert.True(Find(Guide + "step2").activeInHierarchy && Find(Guide + "coverAll").activeInHierarchy);
        // The highlight frame starts at width 200, is 100 after 0.6 s, and returns to 200 one
        // frame after playScaleFrame is called directly.
        Assert.Equal(200, Get<UISprite>(Guide + "step2/kuang").width);
        EngineHost.Run(0.6f);
        Assert.Equal(100, Get<UISprite>(Guide + "step2/kuang").width);
        Get<NewPlayerGuideAnim>(Guide + "step2/kuang").playScaleFrame();
        EngineHost.Frame();
        Assert.Equal(200, Get<UISprite>(Guide + "step2/kuang").width);
        Tap(Guide + "step2");
        Assert.False(Find(Guide + "step2").activeInHierarchy);
        // Holding step3 for 0.2 s scales the quick button to 0.9, compared to two decimals; the
        // following tap saves step 4.
        Press(Guide + "step3", true);
        EngineHost.Run(0.2f);
        Assert.Equal(0.9f, UI_main.instance.quickButton.localScale.x, 2);
        Tap(Guide + "step3");
        Assert.Equal(4, PlayerPrefs.GetInt("currentStep"));
        EngineHost.Run(1.5f);

        // After 1.5 s the battle is paused on step4. Step6 resumes play after 0.6 s, and one
        // second later it has closed and step 6 is saved.
        Assert.Equal(BattleControlCenter.GameState.pauseState, BattleControlCenter.myGameState);
        Assert.True(Find(Guide + "step4").activeInHierarchy);
        Tap(Guide + "step4");
        Tap(Guide + "step5");
        Assert.True(Find(Guide + "step6").activeInHierarchy);
        EngineHost.Run(0.6f);
        Assert.Equal(BattleControlCenter.GameState.onGame, BattleControlCenter.myGameState);
        EngineHost.Run(1);
        Assert.False(Find(Guide + "step6").activeInHierarchy);
        Assert.Equal(6, PlayerPrefs.GetInt("currentStep"));
    }

    [Fact]
    public void RestartMidGuideGoesBackToItsCheckpoint()
    {
        // A saved step of 3 relaunches on step2, while a saved step of 12 with lastTimePoint 2
        // relaunches on step11.
        PlayerPrefs.SetInt("currentStep", 3);
        Restart("scene_main");
        Assert.True(Find(Guide + "step2").activeInHierarchy);

        PlayerPrefs.SetInt("currentStep", 12);
        PlayerPrefs.SetInt("lastTimePoint", 2);
        Restart("scene_main");
        Assert.True(Find(Guide + "step11").activeInHierarchy);
    }

    [Fact]
    public void GuideOpensTheFirstChestAndEndsAtAChallenge()
    {
        PlayerPrefs.SetInt("currentStep", 6);
        // Seeds slot 0 in the same comma form that focus loss writes for "chest_2" in
        // PlatformTests.
        PlayerPrefs.SetString("chest_0", "0,0,1");
        Restart("scene_main");
        Tap(Guide + "step7");
        Assert.Equal(MyScreen.box, MyGameData.currentScreen);
        Transform arrow = Find(Guide + "step8/jiantou").transform;
        float y = arrow.localPosition.y;
        EngineHost.Run(0.1f);
        // The arrow has moved within 0.1 s, which shows it is animated.
        Assert.NotEqual(y, arrow.localPosition.y);
        Tap(Guide + "step8");
        Assert.True(Find("UI Root/boxUnlock").activeInHierarchy);
        Tap(Guide + "step9");
        Assert.Equal(BoxState.unlocking, MyGameData.playerChests[0].state);
        Tap(Guide + "step10");
        Assert.Equal(BoxState.empty, MyGameData.playerChests[0].state);
        // Diamonds are still 0 after step10 opens the unlocking chest, so opening it during the
        // guide costs nothing.
        Assert.Equal(0, MyGameData.diamond);
        OpenTheShownChest();
        EngineHost.Frame();
        Assert.True(Find(Guide + "step11").activeInHierarchy);

        Tap(Guide + "step11");
        Assert.Equal(MyScreen.challengeChoose, MyGameData.currentScreen);
        Tap(Guide + "step12");
        Assert.True(Find("UI Root/main/level_0").activeInHierarchy);
        // Calls EngineHost.Tap without a frame so that step13 can be checked as hidden before the
        // frame that saves step 14 and switches to the challenge screen.
        EngineHost.Tap(Find(Guide + "step13"));
        Assert.False(Find(Guide + "step13").activeInHierarchy);
        EngineHost.Frame();
        Assert.Equal(14, PlayerPrefs.GetInt("currentStep"));
        Assert.Equal(MyScreen.challenge, MyGameData.currentScreen);
        EngineHost.Run(1.5f);
        // 1.5 s after the challenge starts, the player car has a MyCarControler.
        Assert.NotNull(AssembleCenter.player.GetComponent<MyCarControler>());
    }

    [Fact]
    public void AssembleGuideOffersTwoWeaponsAndMovesTheHand()
    {
        PlayerPrefs.SetInt("currentStep", 14);
        PlayerPrefs.SetInt("isRateShown", 1);
        Restart("scene_main");
        // With the guide at step 14, list 3 holds exactly two items and its grid is shown.
        Assert.Equal(2, UI_main.instance.itemList[3].Count);
        Assert.True(Find("UI Root/main/items/grid_3").activeInHierarchy);
        Press(Guide + "ass_step1", true);
        Assert.Equal(MyScreen.edit, MyGameData.currentScreen);
        Assert.Equal(18, AssembleCenter.currentTypeID);
        Press(Guide + "ass_step2", true);
        // tap_to_continue stays hidden until 1.6 s have passed, by which time the hand sits on
        // fakeItem1 at (-150, 120, 0).
        Assert.False(Find(Guide + "ass_step3/tap_to_continue").activeInHierarchy);
        EngineHost.Run(1.6f);
        Transform fake = Find(Guide + "ass_step3/fakeItem1").transform;
        Assert.Equal(new Vector3(-150, 120, 0), fake.localPosition);
        Assert.Equal(fake.position, Find(Guide + "ass_step3/hand").transform.position);
        Assert.True(Find(Guide + "ass_step3/tap_to_continue").activeInHierarchy);
        Press(Guide + "ass_step3", true);
        EngineHost.Run(1.6f);
        Press(Guide + "ass_step4", true);
        Assert.False(Find(Guide + "ass_step4").activeInHierarchy);
        // Pressing the last assemble overlay hides it and saves assemble step 5.
        Assert.Equal(5, PlayerPrefs.GetInt("currentAssembleStep"));
    }
}
