/*
 * Each test loads the battle scene (a small hand-built scene in the last one) through the
 * EngineHost helpers, advances simulated seconds or single frames, and asserts on the car's pose
 * and speed, HP, win and loss flags, UI sprites and labels, saved game data and the next level.
 * Input reaches the game only through the GameLogicControl singleton, via Stick, and through Press
 * on named UI buttons. That singleton and the static fields read here (AssembleCenter, MyGlobal,
 * MyCarControler, BattleControlCenter, MyGameData) are shared state, and each test reads them
 * right after its own Load.
 */
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    /// <summary>
    /// Read on every access, so it always gives whatever player object the most recent Load
    /// assigned.
    /// </summary>
    static GameObject player { get { return AssembleCenter.player; } }

    /// <summary>
    /// The pressed flag and direction stay on the singleton until the next call, so a test must
    /// call Stick(0, 0, false) to let go of the stick.
    /// </summary>
    static void Stick(float x, float y, bool pressed)
    {
        GameLogicControl.getInstance().isJoyStickPressed = pressed;
        GameLogicControl.getInstance().joyStickDir = new Vector2(x, y);
    }

    /// <summary>
    /// Camera world position minus car world position; the first test expects about (?, 11, -20),
    /// that is, a camera 11 up and 20 behind along world z.
    /// </summary>
    static Vector3 CameraOffset { get { return Camera.main.transform.position - player.transform.position; } }

    [Fact]
    public void CarRestsOnItsWheelsDrivesTurnsAndStops()
    {
        Load("scene_leiTai");
        EngineHost.Run(1);
        Assert.InRange(player.transform.position.y, 0.75f, 0.95f);
        Assert.Equal(4, player.GetComponentsInChildren<WheelControler>().Length);
        Assert.All(player.GetComponentsInChildren<WheelControler>(), w => Assert.True(w.isTouchGround));

        Stick(0, 1, true);
        EngineHost.Run(1.5f);
        // Written as -10 + 10: the car starts at z -10, as the respawn test expects, so this asks
        // for more than 10 units of travel forward.
        Assert.True(player.transform.position.z > -10 + 10);
        Stick(1, 0, true);
        EngineHost.Run(1);
        // A stick of (1, 0) should bring the heading to about 90 degrees; the 80 to 100 range
        // allows for the turn still settling.
        Assert.InRange(player.transform.eulerAngles.y, 80, 100);
        Assert.InRange(CameraOffset.z, -20.5f, -19.5f);
        Assert.InRange(CameraOffset.y, 10.5f, 11.5f);
        // The camera keeps a yaw of 0, to two decimal places, even though the car now faces about
        // 90 degrees, so the offset checked above stays fixed in world space.
        Assert.Equal(0, Camera.main.transform.eulerAngles.y, 2);

        Stick(0, 0, false);
        EngineHost.Run(3);
        Assert.Equal(MyCarControler.CarState.stop, MyCarControler.carState);
        Vector3 v = player.rigidbody.velocity;
        // Only horizontal speed is checked, since the car still rests on its wheels under gravity.
        Assert.True(new Vector2(v.x, v.z).magnitude < 0.01f);
    }

    [Fact]
    public void EnemyCirclesTheCentre()
    {
        // Set before Load so the scene setup reads it.
        AssembleCenter.quickSceneNum = 1;
        Load("scene_leiTai");
        Assert.True(Logged("music: m_ship"));
        Assert.Equal(-1, AssembleCenter.enemy.rigidbody.centerOfMass.y);
        EngineHost.Run(0.9f);
        Vector3 p = AssembleCenter.enemy.transform.position;
        // A radius of about 10 in the XZ plane, with x also about 10, puts the enemy on the +x
        // side of the centre after 0.9 s.
        Assert.InRange(new Vector2(p.x, p.z).magnitude, 9.9f, 10.1f);
        Assert.InRange(p.x, 9.9f, 10.1f);
    }

    [Fact]
    public void WeaponBreaksTheEnemyAndTheWinReturnsToMain()
    {
        Load("scene_leiTai");
        // Looked up before the fight: once the body is detached, the "enemy/car/body" path no
        // longer reaches it.
        GameObject enemyBody = GameObject.Find("enemy/car/body");
        EngineHost.Run(4);
        Assert.InRange(MyGlobal.enemy_hp, 1, 99);
        // Caps the wait at 6000 frames, so a battle that never ends fails the assertion below
        // instead of hanging the test.
        for (int i = 0; i < 6000 && !MyGlobal.isWin; i++) EngineHost.Frame();
        Assert.True(MyGlobal.isWin);
        Assert.Equal(0, MyGlobal.enemy_hp);
        // On the win the body is detached from the car and keeps a rigidbody of its own.
        Assert.Null(enemyBody.transform.parent);
        Assert.NotNull(enemyBody.rigidbody);

        EngineHost.Run(4);
        Assert.Equal(1, MyGameData.cup);
        Assert.Equal(BoxState.locked, MyGameData.playerChests[0].state);
        Assert.Equal("scene_main", EngineHost.loadedLevelName);
        Assert.NotNull(UI_main.instance);
    }

    [Fact]
    public void TimeUpLosesWithoutAChest()
    {
        Load("scene_leiTai");
        // The car is moved to z -40 and player HP is set to 0 before the clock runs out; 121 s is
        // just past the battle clock.
        AssembleCenter.player.transform.position = new Vector3(0, 1, -40);
        MyGlobal.player_hp = 0;
        EngineHost.Run(121);
        Assert.True(MyGlobal.isLost);
        Assert.False(MyGlobal.isWin);
        Assert.True(Logged("quick_lose_"));
        Assert.Equal(BoxState.empty, MyGameData.playerChests[0].state);
    }

    [Fact]
    public void AbilityButtonPlaysThePartAndCoolsDown()
    {
        EngineHost.LoadScene("scene_leiTai");
        // A copy of the template button; after one frame it must be inactive.
        GameObject second = (GameObject)Object.Instantiate(GameObject.Find("UI Root/button"));
        EngineHost.Frame();
        Assert.False(second.active);
        GameObject button = GameObject.Find("UI Root/peiJian_tuiJinQi_1");
        UI_battleButton ability = button.GetComponent<UI_battleButton>();
        Assert.Equal("UI_zhanDou_anNiu_tuiJinQi_1", ability.iconSprite.spriteName);

        Press("UI Root/peiJian_tuiJinQi_1", true);
        Assert.True(GameLogicControl.getInstance().getbuttonDictionary()["peiJian_tuiJinQi_1"].isBeenHold());
        // On release the part's "Take 001" clip plays, the hold flag clears and the cooldown
        // sprite starts nearly full; the button is expected to be usable again after 3.1 s.
        Press("UI Root/peiJian_tuiJinQi_1", false);
        Assert.True(GameObject.Find("player/car/peiJian_tuiJinQi_1").animation.IsPlaying("Take 001"));
        Assert.False(GameLogicControl.getInstance().getbuttonDictionary()["peiJian_tuiJinQi_1"].isBeenHold());
        Assert.False(ability.buttonCanBeUsed);
        Assert.InRange(ability.cdSprite.fillAmount, 0.9f, 1);
        EngineHost.Run(3.1f);
        Assert.True(ability.buttonCanBeUsed);
    }

    [Fact]
    public void PausedBattleIgnoresTheButtonAndHoldsTheCar()
    {
        // Set before Load, so starting the battle logs no "music:" line.
        MyGameData.MusicOn = false;
        Load("scene_leiTai");
        Assert.False(Logged("music:"));
        BattleControlCenter.setGameState(BattleControlCenter.GameState.pauseState);
        float played = BattleControlCenter.totalTime;
        Press("UI Root/peiJian_tuiJinQi_1", true);
        Assert.True(GameObject.Find("UI Root/peiJian_tuiJinQi_1").GetComponent<UI_battleButton>().buttonCanBeUsed);
        Stick(0, 1, true);
        EngineHost.Run(4);
        // While paused the car must stay exactly at its start position despite the stick, and the
        // enemy HP, the clock and the start sprite must not change either.
        Assert.Equal(MyCarControler.initPos, player.transform.position);
        Assert.Equal(100, MyGlobal.enemy_hp);
        Assert.Equal(played, BattleControlCenter.totalTime);
        Assert.False(Get<UISprite>("UI Root/time/go").enabled);
    }

    [Fact]
    public void ClockCountsDownWithTheStartSprites()
    {
        Load("scene_leiTai");
        EngineHost.Run(1.5f);
        Assert.Equal("UI_GO_2", Get<UISprite>("UI Root/time/go").spriteName);
        // After 1.5 s the label reads "01:58" and the start sprite is "UI_GO_2"; one second later
        // it is "UI_GO_3".
        Assert.Equal("01:58", Get<UILabel>("UI Root/time/Label").text);
        EngineHost.Run(1);
        Assert.Equal("UI_GO_3", Get<UISprite>("UI Root/time/go").spriteName);
    }

    [Fact]
    public void CarLeavingTheHeightBoundsRespawns()
    {
        Load("scene_leiTai");
        EngineHost.Run(0.5f);
        player.transform.position = new Vector3(3, 25, 3);
        // 0.04 s is two fixed steps of 0.02; both a car placed far too high (y 25) and one placed
        // far too low (y -15) must be back at the start z of -10.
        EngineHost.Run(0.04f);
        Assert.Equal(-10, player.transform.position.z, 1);
        player.transform.position = new Vector3(3, -15, 3);
        EngineHost.Run(0.04f);
        Assert.Equal(-10, player.transform.position.z, 1);
    }

    [Fact]
    public void HeadingErrorWrapsToTheShortTurn()
    {
        Load("scene_leiTai");
        EngineHost.Run(0.5f);
        player.transform.rotation = Quaternion.Euler(0, 350, 0);
        Stick(0, 1, true);
        EngineHost.Frame();
        // At yaw 350 with the stick forward (target 0), the error is 10, not 0 - 350 = -350.
        Assert.Equal(10, MyCarControler.delta, 1);
        player.transform.rotation = Quaternion.Euler(0, 10, 0);
        Stick(-1, 0, true);
        EngineHost.Frame();
        // At yaw 10 with the stick left (target 270, or -90), the error is -100, not 260.
        Assert.Equal(-100, MyCarControler.delta, 1);
    }

    [Fact]
    public void WheelSpringIsClampedDeepInTheGround()
    {
        EngineHost.RegisterScene("wheel", () =>
        {
            // The default unit box placed at y -0.5 spans y -1 to 0, so the car at y 0.1 is above
            // its top and is not snapped onto it; only the wheel's spring acts.
            GameObject land = new GameObject("land");
            land.transform.position = new Vector3(0, -0.5f, 0);
            land.AddComponent<BoxCollider>();
            GameObject car = new GameObject("car");
            car.transform.position = new Vector3(0, 0.1f, 0);
            car.AddComponent<Rigidbody>().mass = 4000;
            GameObject wheel = new GameObject("wheel");
            wheel.transform.parent = car.transform;
            wheel.transform.localPosition = Vector3.zero;
            wheel.AddComponent<WheelControler>();
        });
        Load("wheel");
        // The expected downward speed of 0.01 to 0.03 m/s is far under the 0.196 m/s that one 0.02
        // s step of gravity alone would add, yet it is still downward: the wheel holds up the
        // 4000-unit car without throwing it upward.
        Assert.InRange(GameObject.Find("car").rigidbody.velocity.y, -0.03f, -0.01f);
    }
}
