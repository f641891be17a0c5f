/*
 * Updates the battle HUD on every fixed step. It formats BattleControlCenter.gameDaoJiShiTime as
 * minutes and seconds in timeLabel. While the game state is onGame, it also picks one of the
 * UI_GO_1 to UI_GO_4 countdown sprites from BattleControlCenter.totalTime. The sprite is disabled
 * when the game leaves onGame or while the new player guide is on. Start plays an air sound unless
 * the guide is active.
 */
using UnityEngine;

public class UI_gameTime : MonoBehaviour {


    public UILabel timeLabel;
    public UISprite daojishi;
    int daojishiNum=3;

    // Use this for initialization
    void Start () {
        if (NewPlayerGuide.isOnGuide == false)
        {
            AudioController.instance.play(AudioType.s_air_01);
        }

	}
	
	// Update is called once per frame
	void Update () {
	}

    void FixedUpdate()
    {
        showPreDaoJiShi();

        // The cast drops any fraction, so 59.9 shows as 59 seconds.
        int totalSec=(int)BattleControlCenter.gameDaoJiShiTime;
        // The label reads minutes, then seconds, e.g. 125 gives "02:05".
        int sec=totalSec%60;
        // Minutes are not wrapped into hours; 3725 s shows as "62:05".
        int min=totalSec/60;

        string strSec=string.Empty+sec;
        string strMin = string.Empty + min;
        if (sec <= 9)
        {
            strSec = "0" + strSec;
        }
        if (min <= 9)
        {
            strMin = "0" + strMin;
        }

        timeLabel.text = strMin + ":" + strSec;

    }

    void showPreDaoJiShi()
    {
        

        if (BattleControlCenter.myGameState == BattleControlCenter.GameState.onGame)
        {
            // daojishiNum steps from 3 to 2 to 1 to 0 on successive fixed steps while totalTime is
            // between 1 and 2.
            if (daojishiNum == 3)
            {
                if (BattleControlCenter.totalTime >= 1 && BattleControlCenter.totalTime < 2)
                {
                    daojishiNum = 2;
                }
            }
            else if (daojishiNum == 2)
            {
                if (BattleControlCenter.totalTime >= 1 && BattleControlCenter.totalTime < 2)
                {
                    daojishiNum = 1;
                }
            }
            else if (daojishiNum == 1)
            {
                if (BattleControlCenter.totalTime >= 1 && BattleControlCenter.totalTime < 2)
                {
                    daojishiNum = 0;
                }
            }

            // The sprite index is the whole second of totalTime plus one; for example, 2.5 selects
            // UI_GO_3. From 4 on, no branch runs, so the last sprite stays.
            if (BattleControlCenter.totalTime >= 0 && BattleControlCenter.totalTime < 1)
            {
                daojishi.spriteName = "UI_GO_" + 1;
                daojishi.MakePixelPerfect();
            }
            else if (BattleControlCenter.totalTime >= 1 && BattleControlCenter.totalTime < 2)
            {
                daojishi.spriteName = "UI_GO_" + 2;
                daojishi.MakePixelPerfect();
            }
            else if (BattleControlCenter.totalTime >= 2 && BattleControlCenter.totalTime < 3)
            {
                daojishi.spriteName = "UI_GO_" + 3;
                daojishi.MakePixelPerfect();
            }
            else if (BattleControlCenter.totalTime >= 3 && BattleControlCenter.totalTime < 4)
            {
                daojishi.spriteName = "UI_GO_" + 4;
                daojishi.MakePixelPerfect();
            }
        }
        else
        {
            // Once the state leaves onGame the sprite is disabled, and nothing in this class turns
            // it back on.
            if (daojishi.enabled == true)
            {
                daojishi.enabled = false;
            }
            
        }

        // The guide hides the countdown whatever the game state is.
        if(NewPlayerGuide.isOnGuide==true)
        {
            if (daojishi.enabled == true)
            {
                daojishi.enabled = false;
            }
        }
    }
}
