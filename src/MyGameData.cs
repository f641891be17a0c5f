/*
 * Holds the game's shared state in static fields, so every scene reads and changes the same money,
 * chests, parts and screen values without passing objects around. In the part table a typeId is
 * also the row index, and getKindByTypeId reads that row's kind string for the chests, the car
 * parts and the save code. init() fills the fields from PlayerPrefs through MyPrefsControl in a
 * fixed order and then sets isInit. UI_main.Awake checks isInit, so the read happens once per run
 * of the game.
 */
using System.Collections.Generic;

/// <summary>
/// The player's game state, shared by every scene. init() reads it back from PlayerPrefs once,
/// when the main scene first starts.
/// </summary>
public class MyGameData
{
    /// <summary>
    /// loadBattle casts quickSceneNum + 1 to this enum, so battle_1, battle_2 and battle_3 must
    /// stay directly after main and in this order.
    /// </summary>
    public enum NextScene { main, battle_1, battle_2, battle_3 };
    /// <summary>
    /// Saved in PlayerPrefs as its int value, so reordering the members changes what older saves
    /// mean.
    /// </summary>
    public enum SaleState { viable, cd };

    /// <summary>
    /// Every part as { typeId, name, kind }; kind "0" body, "1" tyre, "2" accessory, "3" weapon.
    /// </summary>
    public static string[][] totalCompData = new string[][]
    {
        new string[] { "0", "cheShen_tanKe_1", "0" },
        new string[] { "1", "cheShen_xieShi_1", "0" },
        new string[] { "2", "cheShen_chanChe_1", "0" },
        new string[] { "3", "cheShen_feiJi_1", "0" },
        new string[] { "4", "cheShen_taiTan_1", "0" },
        new string[] { "5", "lunTai_daLunTai_1", "1" },
        new string[] { "6", "lunTai_xiaoLunTai_1", "1" },
        new string[] { "7", "peiJian_chanZi_1", "2" },
        new string[] { "8", "peiJian_tuiJinQi_1", "2" },
        new string[] { "9", "peiJian_jiXieZhua_1", "2" },
        new string[] { "10", "peiJian_qiZhongQi_1", "2" },
        new string[] { "11", "peiJian_tanSheQi_1", "2" },
        new string[] { "12", "wuQi_changJu_1", "3" },
        new string[] { "13", "wuQi_changMao_1", "3" },
        new string[] { "14", "wuQi_daFeiBiao_1", "3" },
        new string[] { "15", "wuQi_dianCiPao_1", "3" },
        new string[] { "16", "wuQi_dianZhuan_1", "3" },
        new string[] { "17", "wuQi_duanJu_1", "3" },
        new string[] { "18", "wuQi_genZhongDaoDan_1", "3" },
        new string[] { "19", "wuQi_huoYanQiang_1", "3" },
        new string[] { "20", "wuQi_jiaNongPao_1", "3" },
        new string[] { "21", "wuQi_jiaTeLin_1", "3" },
        new string[] { "22", "wuQi_lunChui_1", "3" },
        new string[] { "23", "wuQi_xiaoFeiBiao_1", "3" },
        new string[] { "24", "wuQi_yuanJu_1", "3" },
        new string[] { "25", "wuQi_zaChui_1", "3" },
        new string[] { "26", "wuQi_buLeiQi_1", "3" },
        new string[] { "27", "wuQi_jiXieQuan_1", "3" },
        new string[] { "28", "lunTai_lvDai_1", "1" }
    };

    public static MyScreen currentScreen = MyScreen.main;
    public static NextScene nextScene = NextScene.main;

    /// <summary>
    /// The highest challenge stage the player may enter; UI_main.showSmallChallenge lets through
    /// any stage index up to this value.
    /// </summary>
    public static int stage = 0;
    public static int money = 0;
    public static int diamond = 0;
    public static int cup = 0;

    /// <summary>
    /// UI_main.Update opens this chest on the first frame after isNewBoxReaward becomes true, so it
    /// must be set before that flag.
    /// </summary>
    public static Chest newChest;//商店或促销买到的宝箱
    /// <summary>
    /// Chest.openBox clears this list and refills it with the parts from the last chest opened;
    /// UI_main.addNewItemToUI adds exactly these parts to the grids.
    /// </summary>
    public static List<PlayerItemData> currentBoxItemList = new List<PlayerItemData>();
    /// <summary>
    /// Gets the same parts as currentBoxItemList, but Chest.openBox never clears it, so parts from
    /// earlier chests stay here until they are dequeued.
    /// </summary>
    public static Queue<PlayerItemData> currentBoxItemQueue = new Queue<PlayerItemData>();
    /// <summary>
    /// readPlayerItemData replaces this with a new manager, so a reference kept from before init()
    /// points at a stale manager.
    /// </summary>
    public static PlayerItemManager playerItemManager = new PlayerItemManager();

    public static bool isMoto = false;
    public static bool isGoodPhone = true;
    public static bool MusicOn = true;
    public static bool SoundOn = true;

    // The sale is open for two days, then closed for two, as DoodlePref's sale window.
    public const float SaleCD = 2 * 24 * 3600;
    /// <summary>
    /// Read and written by MyPrefsControl; UI_main shows the sale button only while the sale is
    /// viable.
    /// </summary>
    public static SaleState saleState = SaleState.viable;
    /// <summary>
    /// Starts at the full SaleCD window and is saved as whole seconds by writeLogOutTime.
    /// </summary>
    public static double currentSaleTime = SaleCD;

    /// <summary>
    /// Four slots, matching the fixed loops of four in MyPrefsControl and UI_main. An empty slot is
    /// key 0, time 0, state empty, the same values readPlayerChests gives a slot that was never
    /// saved.
    /// </summary>
    public static Chest[] playerChests = new Chest[]
    {
        new Chest(0, 0, BoxState.empty),
        new Chest(0, 0, BoxState.empty),
        new Chest(0, 0, BoxState.empty),
        new Chest(0, 0, BoxState.empty)
    };
    public static int freeChestNum = 0;
    public static double freeChestTime = 43200;
    public static bool isNewFreeBoxReaward = false;
    /// <summary>
    /// UI_main.Update checks this flag, clears it and then opens newChest.
    /// </summary>
    public static bool isNewBoxReaward = false;

    public static float AdTime = 0;
    public static bool hideADByTime = false;

    /// <summary>
    /// Set only at the end of init(), so a main scene that loads again does not read PlayerPrefs
    /// over the live state.
    /// </summary>
    public static bool isInit = false;

    public static string getKindByTypeId(int typeId)
    {
        // The kind comes back as a string, and callers either int.Parse it or compare it with "2"
        // and "3". A typeId outside 0..28 throws IndexOutOfRangeException.
        return totalCompData[typeId][2];
    }

    public static void addMoney(int money0)
    {
        // A negative amount subtracts; the total has no floor and no overflow check.
        money += money0;
    }

    public static void addDiamond(int diamond0)
    {
        // UI_boxUnlock passes a negative price here, after it has checked the balance itself.
        diamond += diamond0;
    }

    public static void init()
    {
        // readPlayerChests must run before getLogoutTimeSpan, which counts the loaded chests down
        // by the time away and writes them back. Reading the chests after it would bring back the
        // older save.
        MyPrefsControl.readPlayerInfo();
        MyPrefsControl.readSound();
        MyPrefsControl.readNewPlayerGuide();
        MyPrefsControl.readPlayerItemData();
        MyPrefsControl.readBluePrints();
        MyPrefsControl.readPlayerChests();
        MyPrefsControl.readSaleTimeData();
        MyPrefsControl.getLogoutTimeSpan();
        isInit = true;
    }
}
