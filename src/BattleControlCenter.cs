using UnityEngine;

/// <summary>
/// Sets up a battle scene and runs its clock: the player's car, the enemy and MyGlobal are made
/// in Awake, and the battle ends on a win or when the 120 seconds are up.
/// </summary>
public class BattleControlCenter : MonoBehaviour
{
    public enum GameState { onGame, pauseState };

    public static GameState myGameState = GameState.onGame;
    public static float totalTime = 0;//已进行的秒数
    public static float gameDaoJiShiTime = 120;//剩余秒数

    bool isEnd = false;

    public static void setGameState(GameState gameState0)
    {
        myGameState = gameState0;
    }

    void Awake()
    {
        MyGlobal.gameStarted = false;
        MyGlobal.enemy_hp = 100;
        MyGlobal.player_hp = 100;
        MyGlobal.isWin = false;
        MyGlobal.isLost = false;
        GameLogicControl.dispose();
        totalTime = 0;
        gameDaoJiShiTime = 120;

        if (AssembleCenter.player == null)
        {
            AssembleCenter.createCarBySavedInfo(AssembleCenter.currentBluePrint);
        }
        AssembleCenter.player.transform.position = MyCarControler.initPos;
        AssembleCenter.player.AddComponent<MyCarControler>();

        //敌人: EnemyControler 按 "enemy/car/body" 查找
        GameObject enemy = new GameObject("enemy");
        GameObject enemyCar = new GameObject("car");
        enemyCar.transform.parent = enemy.transform;
        GameObject enemyBody = (GameObject)Instantiate(Resources.Load("lingjian/" + MyGameData.totalCompData[0][1]));
        enemyBody.name = "body";
        enemyBody.transform.parent = enemyCar.transform;
        enemy.transform.position = new Vector3(0, 1, 10);
        AssembleCenter.enemy = enemy;
        enemy.AddComponent<EnemyControler>();

        gameObject.AddComponent<MyGlobal>();

        // The first battle waits for the guide's steps 4 and 5.
        myGameState = NewPlayerGuide.currentStep == 4 ? GameState.pauseState : GameState.onGame;

        //场景音乐, 与 UI_option 相同: 0 arena, 1 ship, 2 rome
        AudioController.instance.play(AssembleCenter.quickSceneNum == 1 ? AudioType.m_ship : AssembleCenter.quickSceneNum == 2 ? AudioType.m_rome : AudioType.m_arena);
    }

    void FixedUpdate()
    {
        if (isEnd)
        {
            return;
        }
        if (myGameState == GameState.onGame)
        {
            totalTime += Time.fixedDeltaTime;
            gameDaoJiShiTime -= Time.fixedDeltaTime;
        }
        if (MyGlobal.isWin || gameDaoJiShiTime <= 0)
        {
            endBattle();
        }
    }

    /// <summary>
    /// A win gives a cup and a locked chest of the player's stage in the first empty slot. Three
    /// seconds later the game goes back to the main scene through the loading scene; the car kept
    /// for the battle goes with this scene.
    /// </summary>
    void endBattle()
    {
        isEnd = true;
        if (MyGlobal.isWin)
        {
            Platform.Flurry_Quick_Game_Win(AssembleCenter.quickSceneNum);
            MyGameData.cup++;
            for (int i = 0; i < 4; i++)
            {
                if (MyGameData.playerChests[i].state == BoxState.empty)
                {
                    MyGameData.playerChests[i] = new Chest(MyGameData.stage * 7, 0, BoxState.locked);
                    break;
                }
            }
            MyPrefsControl.writePlayerInfo();
            MyPrefsControl.writePlayerChests();
        }
        else
        {
            Platform.Flurry_Quick_Game_Lose(AssembleCenter.quickSceneNum);
        }

        StartCoroutine(DelayToInvoke.DelayToInvokeDo(delegate()
        {
            Destroy(AssembleCenter.player);
            MyGameData.nextScene = MyGameData.NextScene.main;
            Application.LoadLevel("scene_loading");
        }, 3f));
    }
}
