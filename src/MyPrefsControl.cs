/*
 * Moves the shared state between PlayerPrefs and the static fields of MyGameData, NewPlayerGuide
 * and AssembleCenter. Lists are flattened to text: parts become ';'-separated
 * "item_id,typeId,stage" records for each kind, and blueprints and chests become comma lists. The
 * reads split these strings and int.Parse each field, so a malformed string throws
 * FormatException. Sound settings go through DoodlePref rather than their own keys.
 * getLogoutTimeSpan links the chests to real time by counting them down by the seconds since the
 * saved logout, then saving both the chests and a new logout mark.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saves the game state to PlayerPrefs; each write has a read twin that MyGameData.init() calls.
/// </summary>
public class MyPrefsControl
{
    public static void writePlayerInfo()
    {
        // Called after money or diamonds change, for example by Chest.openBox and
        // UI_boxUnlock.openClicked.
        PlayerPrefs.SetInt("money", MyGameData.money);
        PlayerPrefs.SetInt("diamond", MyGameData.diamond);
        PlayerPrefs.SetInt("cup", MyGameData.cup);
        PlayerPrefs.SetInt("stage", MyGameData.stage);
    }

    public static void readPlayerInfo()
    {
        // A missing key reads as 0, so a new player starts with no money, diamonds or cups and at
        // stage 0.
        MyGameData.money = PlayerPrefs.GetInt("money", 0);
        MyGameData.diamond = PlayerPrefs.GetInt("diamond", 0);
        MyGameData.cup = PlayerPrefs.GetInt("cup", 0);
        MyGameData.stage = PlayerPrefs.GetInt("stage", 0);
    }

    // The switches are kept under DoodlePref's MusicOn and SoundOn keys.
    public static void writeSound()
    {
        DoodlePref.Instance.IsMusicOn = MyGameData.MusicOn;
        DoodlePref.Instance.IsSoundOn = MyGameData.SoundOn;
    }

    public static void readSound()
    {
        MyGameData.MusicOn = DoodlePref.Instance.IsMusicOn;
        MyGameData.SoundOn = DoodlePref.Instance.IsSoundOn;
    }

    public static void writeNewPlayerGuide()
    {
        PlayerPrefs.SetInt("currentStep", NewPlayerGuide.currentStep);
        PlayerPrefs.SetInt("currentAssembleStep", NewPlayerGuide.currentAssembleStep);
        // lastTimePoint is the checkpoint that readNewPlayerGuide uses to rebuild the step.
        PlayerPrefs.SetInt("lastTimePoint", NewPlayerGuide.lastTimePoint);
        PlayerPrefs.SetInt("isRateShown", NewPlayerGuide.isRateShown ? 1 : 0);
    }

    //新玩家从第1步开始
    public static void readNewPlayerGuide()
    {
        NewPlayerGuide.currentStep = PlayerPrefs.GetInt("currentStep", 1);
        NewPlayerGuide.currentAssembleStep = PlayerPrefs.GetInt("currentAssembleStep", 1);
        NewPlayerGuide.lastTimePoint = PlayerPrefs.GetInt("lastTimePoint", 0);
        NewPlayerGuide.isRateShown = PlayerPrefs.GetInt("isRateShown", 0) == 1;
        // lastStep keeps the saved step, even when currentStep is reset below.
        NewPlayerGuide.lastStep = NewPlayerGuide.currentStep;

        //NewPlayerGuide.Start 没有分支的步骤回到存档点: 0 -> 1, 2 -> 11, 3 -> 14
        if (Array.IndexOf(new int[] { 1, 4, 6, 7, 11, 14 }, NewPlayerGuide.currentStep) < 0)
        {
            // Example: a save at step 12 with lastTimePoint 2 resumes at 11. The same step with a
            // lastTimePoint other than 2 or 3 resumes at 1.
            NewPlayerGuide.currentStep = NewPlayerGuide.lastTimePoint == 3 ? 14 : NewPlayerGuide.lastTimePoint == 2 ? 11 : 1;
        }
    }

    /// <summary>
    /// One string per kind: "item_id,typeId,stage" for each item, joined by ';'.
    /// </summary>
    public static void writePlayerItemData()
    {
        // Kinds 0 to 3 match PlayerItemManager's four lists; a kind with no items is saved as an
        // empty string.
        for (int kind = 0; kind < 4; kind++)
        {
            List<string> items = new List<string>();
            foreach (PlayerItemData item in MyGameData.playerItemManager.getDataListByType(kind))
            {
                // The record has no escaping, so all three fields have to stay integers.
                items.Add(item.item_id + "," + item.typeId + "," + item.stage);
            }
            PlayerPrefs.SetString("playerItem_" + kind, string.Join(";", items.ToArray()));
        }
    }

    public static void readPlayerItemData()
    {
        // A new manager is built rather than the old one cleared, so loaded items never mix with
        // items already in memory.
        MyGameData.playerItemManager = new PlayerItemManager();
        for (int kind = 0; kind < 4; kind++)
        {
            // RemoveEmptyEntries turns the empty string of a new player, or of an empty kind, into
            // no items instead of one empty record that int.Parse would reject.
            foreach (string item in PlayerPrefs.GetString("playerItem_" + kind, "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] v = item.Split(',');
                // item_id is taken as saved and is not renumbered.
                MyGameData.playerItemManager.getDataListByType(kind).Add(new PlayerItemData(int.Parse(v[0]), int.Parse(v[1]), int.Parse(v[2])));
            }
        }
    }

    /// <summary>
    /// Each blueprint as "body,hole0,hole1,...", and the chosen slot.
    /// </summary>
    public static void writeBluePrints()
    {
        for (int n = 0; n < AssembleCenter.bluePrint.Length; n++)
        {
            BluePrint bp = AssembleCenter.bluePrint[n];
            string ids = "" + bp.getBodyTypeID();
            // getHoleNum sets how many weapon ids follow the body id. readBluePrints treats every
            // field after the first as a hole, so the count comes back from the length of the
            // string.
            for (int i = 0; i < bp.getHoleNum(); i++)
            {
                ids += "," + bp.getWeaponTypeID(i);
            }
            PlayerPrefs.SetString("bluePrint_" + n, ids);
        }
        PlayerPrefs.SetInt("currentBluePrintNum", AssembleCenter.currentBluePrintNum);
    }

    //新玩家保留默认的三个设计
    public static void readBluePrints()
    {
        for (int n = 0; n < AssembleCenter.bluePrint.Length; n++)
        {
            string saved = PlayerPrefs.GetString("bluePrint_" + n, "");
            if (saved == "")
            {
                continue;
            }
            // Example: "3,12,7,0" gives body 3 and holes {12, 7, 0}. A body saved with no holes
            // gives an empty hole array.
            int[] ids = Array.ConvertAll(saved.Split(','), int.Parse);
            int[] holes = new int[ids.Length - 1];
            Array.Copy(ids, 1, holes, 0, holes.Length);
            AssembleCenter.bluePrint[n] = new BluePrint(ids[0], holes);
        }
        AssembleCenter.currentBluePrintNum = PlayerPrefs.GetInt("currentBluePrintNum", 0);
        // currentBluePrint is pointed at the loaded slot, which may be an object readBluePrints
        // just built. A saved index outside bluePrint's length throws here.
        AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum];
    }

    public static void writePlayerChests()
    {
        for (int i = 0; i < 4; i++)
        {
            Chest chest = MyGameData.playerChests[i];
            // time is cut to whole seconds and state is saved as its BoxState int, so a chest with
            // 10.7 seconds left is saved as 10.
            PlayerPrefs.SetString("chest_" + i, chest.key + "," + (int)chest.time + "," + (int)chest.state);
        }
        PlayerPrefs.SetInt("freeChestNum", MyGameData.freeChestNum);
        // Also cut to whole seconds.
        PlayerPrefs.SetInt("freeChestTime", (int)MyGameData.freeChestTime);
    }

    public static void readPlayerChests()
    {
        for (int i = 0; i < 4; i++)
        {
            // The default "0,0,0" means key 0, time 0 and state 0, which is BoxState.empty.
            string[] v = PlayerPrefs.GetString("chest_" + i, "0,0,0").Split(',');
            MyGameData.playerChests[i] = new Chest(int.Parse(v[0]), int.Parse(v[1]), (BoxState)int.Parse(v[2]));
        }
        MyGameData.freeChestNum = PlayerPrefs.GetInt("freeChestNum", 0);
        MyGameData.freeChestTime = PlayerPrefs.GetInt("freeChestTime", 43200);
    }

    public static void writeLogOutTime()
    {
        // Saved as UTC Unix seconds in text form, because PlayerPrefs has no setter for a long;
        // getLogoutTimeSpan reads it back with long.Parse.
        PlayerPrefs.SetString("logOutTime", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
        PlayerPrefs.SetInt("saleState", (int)MyGameData.saleState);
        PlayerPrefs.SetInt("currentSaleTime", (int)MyGameData.currentSaleTime);
    }

    public static void readSaleTimeData()
    {
        MyGameData.saleState = (MyGameData.SaleState)PlayerPrefs.GetInt("saleState", (int)MyGameData.SaleState.viable);
        // With no saved value, the sale starts viable with the full SaleCD window.
        MyGameData.currentSaleTime = PlayerPrefs.GetInt("currentSaleTime", (int)MyGameData.SaleCD);
    }

    /// <summary>
    /// Seconds since the saved logout. The chests count down by that time while the game was
    /// away, and the result is saved with a new logout mark so the same span is not counted twice.
    /// </summary>
    public static long getLogoutTimeSpan()
    {
        // A missing mark reads as 0.
        long logOutTime = long.Parse(PlayerPrefs.GetString("logOutTime", "0"));
        // A mark of 0 gives a span of 0, so a first run counts no time away. Example: a mark of
        // 1000 and a current time of 4600 give 3600, which takes one hour off each unlocking
        // chest.
        long span = logOutTime == 0 ? 0 : DateTimeOffset.UtcNow.ToUnixTimeSeconds() - logOutTime;
        for (int i = 0; i < 4; i++)
        {
            // decreaseTime changes only unlocking chests; it turns one into canBeOpened when its
            // time reaches 0, and empty, locked and ready chests are left as they are.
            MyGameData.playerChests[i].decreaseTime(span);
        }
        writePlayerChests();
        writeLogOutTime();
        return span;
    }
}
