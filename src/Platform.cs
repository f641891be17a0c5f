/*
 * Bridges the game to a native Android activity and drives shared game timers from a single
 * component that survives scene loads. Awake keeps the first instance, looks up the activity
 * unless this is a debug build, loads daily-bonus state and registers the store SKUs with the
 * native side. Most static wrappers forward a call to the activity by method name, and when the
 * activity is null they do nothing or return a fixed fallback. OnPurchaseSuccess maps a purchased
 * SKU onto money, diamonds or the sale bundle using parallel arrays. FixedUpdate counts down the
 * sale cycle, chest timers, free-chest timer and ad-hide timer held in MyGameData. The focus and
 * quit handlers save or reload that data.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class Platform : MonoBehaviour
{

    /// <summary>
    /// One day as 86400 units; the daily-bonus code integer-divides server times by it to find
    /// calendar-day boundaries.
    /// </summary>
    const long XDAY = 24 * 3600;

    private static Platform _instance;
    /// <summary>
    /// Shared across all instances; currentActivity stays null in debug builds, which sends every
    /// wrapper to its fallback.
    /// </summary>
    public static AndroidJavaClass jc;
    public static AndroidJavaObject currentActivity;
    public static bool isSmallPhone = false;

    //store price
    public static string[] coinSkus = new string[] { "coin_199", "coin_499", "coin_999", "coin_1999", "coin_4999", "coin_9999", "diamond_199", "diamond_499", "diamond_999", "diamond_1999", "diamond_4999", "diamond_9999", "sale_1" };
    /// <summary>
    /// Indexed in step with coinSkus, but it has one extra entry: index 12 is the sale bundle's
    /// money and index 13 its diamonds, both granted for "sale_1".
    /// </summary>
    public static int[] coinCount = new int[] { 5000, 13000, 30000, 65000, 170000, 350000, 50, 130, 300, 650, 1700, 3500, 5000, 130 };
    /// <summary>
    /// Price per coinSkus index, e.g. index 1 ("coin_499") is 4.99.
    /// </summary>
    public static float[] price = new float[] { 1.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f, 4.99f };
    /// <summary>
    /// True means buying the SKU at that index also calls SetAdsFree; only the two 1.99 packs
    /// (indexes 0 and 6) leave it false.
    /// </summary>
    public static bool[] adsFree = new bool[] { false, true, true, true, true, true, false, true, true, true, true, true, true };

    //event
    private OnPurcasePackageSuccess onPurcasePackageSuccess;
    /// <summary>
    /// Multicast delegates: Register adds a handler with += and UnRegister removes it with -=, so
    /// registering twice invokes that handler twice.
    /// </summary>
    private OnFullSCreenExitClosedListener onFullSCreenExitClosed;

    public void RegisterOnPurchaseListener(OnPurcasePackageSuccess listener) {
        onPurcasePackageSuccess += listener;
    }

    public void UnRegisterOnPurchaseListener(OnPurcasePackageSuccess listener) {
        onPurcasePackageSuccess -= listener;
    }

    public void RegisterFullScreenExitClosedListener(OnFullSCreenExitClosedListener action) {
        onFullSCreenExitClosed += action;
    }

    public void UnRegisterFullScreenExitClosedListener(OnFullSCreenExitClosedListener action) {
        onFullSCreenExitClosed -= action;
    }

    /// <summary>
    /// Listeners are notified before any grant. A linear search then finds the SKU's index: 0–5 add
    /// money, 6–11 add diamonds, 12 grants the sale bundle. A SKU that is not in the table only
    /// reaches the listeners. For example, "diamond_499" is index 7, so it calls addDiamond(130)
    /// and SetAdsFree.
    /// </summary>
    public void OnPurchaseSuccess(string skuId) {
        Debug.Log("on purchase success: " + skuId);
        if (skuId == null) {
            return;
        }
        if (onPurcasePackageSuccess != null) {
            onPurcasePackageSuccess(skuId);
        }
        for (int i = 0; i < coinSkus.Length; i++) {
            if (skuId.Equals(coinSkus[i])) {
                if (adsFree[i]) SetAdsFree();
                if (i < 6 && i >= 0) {
                    MyGameData.addMoney(coinCount[i]);
                    MyPrefsControl.writePlayerInfo();
                } else if (i >= 6 && i < 12) {
                    MyGameData.addDiamond(coinCount[i]);
                    MyPrefsControl.writePlayerInfo();
                } else if (i == 12) {
                    MyGameData.addMoney(coinCount[12]);
                    MyGameData.addDiamond(coinCount[13]);
                    MyPrefsControl.writePlayerInfo();
                    MyGameData.isNewBoxReaward = true;
                    // The bundle's chest takes 7 * stage + 6 as its first argument, e.g. stage 2
                    // gives 20, and it is created ready to open.
                    int stree = 7 * MyGameData.stage + 6;
                    MyGameData.newChest = new Chest(stree, 0, BoxState.canBeOpened);
                    // Puts the sale straight into cooldown, the same transition FixedUpdate makes
                    // when the sale time runs out, and hides the sale button.
                    MyGameData.saleState = MyGameData.SaleState.cd;
                    MyGameData.currentSaleTime = MyGameData.SaleCD;
                    if (UI_main.instance!=null)
                    {
                        UI_main.instance.sailButton.gameObject.SetActiveRecursively(false);
                    }
                }
                break;
            }
        }
    }

    public void HideFullScreenSmallFromAndroid() {
        Debug.Log("hide fullScreen small");
        // The null check lets the call arrive safely when no listener is registered.
        if (onFullSCreenExitClosed != null) {
            onFullSCreenExitClosed();
        }
    }
    // Use this for initialization
    void Awake()
    {
        // Only the first Platform survives scene loads, and duplicates are destroyed before
        // running Init. Init must run before CreateBilling, because CreateBilling needs the
        // currentActivity that Init looks up.
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        } else if (_instance != this) {
            Debug.LogWarning("There is already an instance created (" + _instance.name + "). Destroying new one.");
            Destroy(this.gameObject);
            return;
        }
        Debug.Log("Platform Awake========");
        Init();
        InitDailyBonus();
        CreateBilling();
    }

    public static Platform Instance {
        get {
            // Falls back to searching the scene, then to creating a new GameObject; AddComponent
            // runs Awake on the new component, which does the full initialisation.
            if (_instance == null) {
                _instance = (Platform)FindObjectOfType(typeof(Platform));
                if (_instance == null) {
                    GameObject go = new GameObject("Platform");
                    _instance = go.AddComponent<Platform>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }
            return _instance;
        }
    }

    public void Test() {
        Debug.Log("platform shit!");
    }

    private void Init() {
        Debug.Log("**************Platform Unity Init:" + UnityEngine.Debug.isDebugBuild);
        // Debug builds skip the Java lookup even on a device, so every native wrapper returns its
        // fallback.
        if (UnityEngine.Debug.isDebugBuild) {
            currentActivity = null;
            return;
        }
        // The activity is static, so it is looked up only once per process.
        if (currentActivity == null) {
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        Debug.Log("**************Platform Unity InitX:" + currentActivity);
    }

    public void CreateBilling() {
        Debug.Log("Platform creteBilling");
        if (currentActivity != null) {
            // Sends every SKU as a single '#'-separated string, e.g. "coin_199#coin_499#…#sale_1".
            currentActivity.Call("internalCreateBilling", string.Join("#", coinSkus));
        }
    }

    public static void Billing(string skuid) {
        Debug.Log("Platform Billing >_< id:[" + skuid + "]");
        if (currentActivity != null) {
            currentActivity.Call("internalBilling", skuid);
        }
    }

    public static void ShowFeatureView() {
        // Returns without showing anything when AMenu.mInstance.isYes() is true;
        // ShowFullScreenSmall has the same guard.
        if (AMenu.mInstance.isYes()) return;
        Debug.Log("Platform ShowFeatureView >_<");
        if (currentActivity != null) {
            currentActivity.Call("internalShowFeatureView");
        }
    }

    public static void HideFeatureView() {
        Debug.Log("Platform HideFeatureView >_<");
        if (currentActivity != null) {
            currentActivity.Call("internalHideFeatureView");
        }
    }

    public static bool IsFullScreenSmallReady() {
        if (currentActivity != null) {
            return currentActivity.Call<bool>("internalIsFulScreenSmallReady");
        }
        return false;
    }

    public static bool IsFullScreenSmallShowing() {
        if (currentActivity != null) {
            return currentActivity.Call<bool>("internalIsFullScreenSmallShowing");
        }
        return false;
    }

    public static void ShowFullScreenExitSmall() {
        Debug.Log("Platform ShowFullScreenExitSmall >_<");
        if (currentActivity != null) {
            currentActivity.Call("internalShowFullScreenExitSmall");
        }
    }

    public static void ShowFullScreenSmall() {
        if (AMenu.mInstance.isYes()) return;
        Debug.Log("Platform ShowFullScreenSmall >_<");
        if (currentActivity != null) {
            currentActivity.Call("internalShowFullScreenSmall");
        }
    }

    public static void HideFullScreenSmall() {
        Debug.Log("Platform HideFullScreenSmall >_<");
        if (currentActivity != null) {
            currentActivity.Call("internalHideFullScreenSmall");
        }
    }

    public static bool IsAdsFree() {
        Debug.Log("Platform IsAdsFree >_<" + currentActivity);
        if (currentActivity != null) {
            return currentActivity.Call<bool>("internalIsAdsFree");
        }
        return false;
    }

    public static void SetAdsFree() {
        Debug.Log("Platform SetAdsFree >_<" + currentActivity);
        if (currentActivity != null) {
            currentActivity.Call("setAdsFree", true);
        }
    }

    public static long GetTimeLeft() {
        Debug.Log("Platform GetTimeLeft >_<" + currentActivity);
        if (currentActivity != null) {
            return currentActivity.Call<long>("internalGetTimeLeft");
        }
        // -1 without an activity; TestTest treats any negative value as the signal to hide the
        // loading screen.
        return -1;
    }

    public static void HideFakeLoading() {
        Debug.Log("Platform HideFaceLoading >_<" + currentActivity);
        if (currentActivity != null) {
            currentActivity.Call("internalHideFakeLoading");
        }
    }

    public static long GetServerTime() {
        if (currentActivity != null) {
            return currentActivity.Call<long>("internalGetServerTime");
        }

        // -1 marks server time as unavailable, and both daily-bonus methods then stop early.
        return -1;
    }

    public static void ShowMoreGames() {
        Debug.Log("Platform ShowMoreGames >_<");
        if (currentActivity != null) {
            currentActivity.Call("internalMoreGames");
        }
    }

    public static void Rating() {
        Debug.Log("Platform Rating >_<");
        MakeSureInstance();
        if (currentActivity != null) {
            currentActivity.Call("internalRating");
        }
    }

    /// <summary>
    /// Touching Platform.Instance forces the component into existence; Test only writes a log line.
    /// </summary>
    static void MakeSureInstance() {
        if (_instance != null) {
            return;
        }
        Platform.Instance.Test();
    }

    public static bool CheckNetworkAccess() {
        Debug.Log("platform CheckNetworkAccess");
        if (currentActivity != null) {
            return Platform.currentActivity.Call<bool>("CheckNetworkAccess");
        }
        // Without an activity the network is reported as available.
        return true;
    }

    public static void FlurryLogEvent(string eventName) {
        if (currentActivity != null) {
            Platform.currentActivity.Call("flurryLogEvent", eventName);
        }
    }

    public static void FlurryLogEventMap(string title, string name, string value) {
        Debug.Log("Platform FlurryLogEventMap >_<  title:[" + title + "] name:[" + name + "] value:[" + value + "]");
        if (currentActivity != null) {
            Platform.currentActivity.Call("flurryLogEventMap", title, name, value);
        }
    }

    private static void InitDailyBonus() {
        // -1 means no bonus has ever been claimed; the "0" time string sits alongside it until the
        // first claim.
        bonusCount = PlayerPrefs.GetInt("BonusCount", -1);
        bonusTime = PlayerPrefs.GetString("BonusTime", "0");
    }

    public static int GetBonusAlreadyGot() {
        return bonusCount;
    }

    private static int bonusCount = 0;

    private static string bonusTime = "0";

    /// <summary>
    /// Returns -1 when server time is unavailable or a bonus was already taken today, 0 for the
    /// first claim, otherwise the next count. For example, with bonusCount 2, stored time 100000
    /// and now 190000: 190000/86400 = 2 and 100000/86400 = 1, so days = 1 and it returns 3. At now
    /// 150000, days = 0 and it returns -1.
    /// </summary>
    public static int GetBonusCount() {
        long time = GetServerTime();
        if (time == -1) {
            return -1;
        }
        long bonusTimeTemp = 0;
        if (!long.TryParse(bonusTime, out bonusTimeTemp)) {
            // An unparseable stored time is replaced by the current time, which makes days zero.
            bonusTimeTemp = time;
        }
        // Counts day boundaries crossed rather than full 24-hour spans: times 86399 and 86400
        // already give one day.
        long days = time / XDAY - bonusTimeTemp / XDAY;
        if (bonusCount == -1) {
            return 0;
        }
        if (days >= 1) {
            return bonusCount + 1;
        } else {
            return -1;
        }
    }

    /// <summary>
    /// Records a claim with the same day arithmetic as GetBonusCount: the first claim stores 0 and
    /// the time, and later claims increment only after a day boundary. A second call on the same
    /// day writes nothing.
    /// </summary>
    public static void SetBonusCount() {
        long time = GetServerTime();
        if (time == -1) {
            return;
        }
        long bonusTimeTemp = 0;
        if (!long.TryParse(bonusTime, out bonusTimeTemp)) {
            bonusTimeTemp = time;
        }
        long days = time / XDAY - bonusTimeTemp / XDAY;
        if (bonusCount == -1) {
            bonusCount = 0;
            bonusTime = time.ToString();
            PlayerPrefs.SetInt("BonusCount", bonusCount);
            PlayerPrefs.SetString("BonusTime", bonusTime);
        } else if (days > 0) {
            bonusCount++;
            bonusTime = time.ToString();
            PlayerPrefs.SetInt("BonusCount", bonusCount);
            PlayerPrefs.SetString("BonusTime", bonusTime);
        }
    }

    public static string GetPhoneModel() {
        if (currentActivity != null) {
            return currentActivity.Call<string>("getModel");
        }
        return string.Empty;
    }

    public static void ShareImage(string imagePath, string text, int extraData) {
        if (currentActivity != null) {
            currentActivity.Call("shareImage", imagePath, text, extraData);
        }
    }

    public static void ToastLong(string toastString) {
        if (currentActivity != null) {
            currentActivity.Call("showToastLong", toastString);
        }
    }

    public static void ToastShort(string toastString) {
        if (currentActivity != null) {
            currentActivity.Call("showToastShort", toastString);
        }
    }

    /// <summary>
    /// A coroutine to start with StartCoroutine. Waiting for the end of the frame lets rendering
    /// finish before ReadPixels copies the full screen as RGB24. The copy is encoded to PNG,
    /// written under persistentDataPath with a file-time name, and its path is passed to onFinish.
    /// </summary>
    public IEnumerator TakeScreenshot(System.Action onStart, System.Action<string> onFinish) {
        if (onStart != null) {
            onStart();
        }
        yield return new WaitForEndOfFrame();
        ToastLong("Wait a moment, we are taking a photo..");

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();
        // The texture is destroyed as soon as its PNG bytes are taken, so each screenshot releases
        // it.
        Destroy(tex);
        string imagePath = Application.persistentDataPath + "/" + DateTime.Now.ToFileTime().ToString() + ".png";
        File.WriteAllBytes(imagePath, screenshot);

        if (onFinish != null) {
            onFinish(imagePath);
        }
    }

    public static long GetPhoneMemory() {
        Debug.Log("Platform GetPhoneMemory >_<");
        if (currentActivity != null) {
            return currentActivity.Call<long>("getPhoneMemory");
        }
        // Fixed value returned without an activity; GetAPILevel likewise returns 20.
        return 400;
    }

    public static int GetAPILevel() {
        Debug.Log("Platform GetAPILevel >_<");
        if (currentActivity != null) {
            return currentActivity.Call<int>("getAPILevel");
        }
        return 20;
    }

    public static void SetNotificationStatus(bool isNotificationOn) {
        Debug.Log("Platform SetNotification >_<" + currentActivity);
        if (currentActivity != null) {
            currentActivity.Call("setNotificationStatus", isNotificationOn);
        }
    }

    public static bool IsNotificationOn() {
        Debug.Log("Platform IsNotificationOn >_<" + currentActivity);
        if (currentActivity != null) {
            return currentActivity.Call<bool>("isNotificationOn");
        }
        return true;
    }

    public static void SetNotificationAlarm() {
        Debug.Log("Platform SetNotificationAlarm >_<" + currentActivity);
        if (currentActivity != null) {
            currentActivity.Call("setNotificationAlarm");
        }
    }

    public void OnApplicationQuit() {
        Debug.Log("Platform OnApplicationQuit");
        // Chests and logout time are saved before the object is destroyed, and clearing _instance
        // lets a later access build a new one.
        MyPrefsControl.writePlayerChests();
        MyPrefsControl.writeLogOutTime();
        Destroy(gameObject);
        _instance = null;
    }

    public void OnCloseGame() {
    }

    void OnApplicationFocus(bool isFocus) {
        // Regaining focus reloads the logout span, chests and sale time; losing focus saves chests
        // and logout time. Both paths are skipped until MyGameData.isInit is set.
        if (isFocus) {
            Debug.Log("返回到游戏 刷新用户数据");
            if (MyGameData.isInit) {
                MyPrefsControl.getLogoutTimeSpan();
                MyPrefsControl.readPlayerChests();
                MyPrefsControl.readSaleTimeData();
            } else {
                Debug.Log("暂时不可刷新 游戏未开始");
            }
        } else {
            if (MyGameData.isInit) {
                MyPrefsControl.writePlayerChests();
                MyPrefsControl.writeLogOutTime();
            } else {
                Debug.Log("未开始游戏 暂时无数据可写");
            }
        }
    }

    void OnApplicationPause(bool isPause) {
        if (isPause) {
            Debug.Log("游戏暂停 一切停止");
        } else {
            Debug.Log("游戏开始  恢复运行");
        }
    }

    void FixedUpdate()
    {
        // The sale alternates between viable and cd, each lasting SaleCD. After viable switches to
        // cd, the cd block below runs in the same step and subtracts one more fixedDeltaTime.
        if (MyGameData.saleState == MyGameData.SaleState.viable) {
            MyGameData.currentSaleTime -= Time.fixedDeltaTime;
            if (MyGameData.currentSaleTime <= 0) {//此时切换销售状态
                MyGameData.saleState = MyGameData.SaleState.cd;
                MyGameData.currentSaleTime = MyGameData.SaleCD;
                if (UI_main.instance!=null)
                {
                    UI_main.instance.sailButton.gameObject.SetActiveRecursively(false);
                }
                if (UI_sales.instance!=null)
                {
                    UI_sales.instance.closeScale(0.3f);
                }
            }
        }
        if (MyGameData.saleState == MyGameData.SaleState.cd) {
            MyGameData.currentSaleTime -= Time.fixedDeltaTime;
            if (MyGameData.currentSaleTime <= 0) {//此时切换销售状态
                MyGameData.saleState = MyGameData.SaleState.viable;
                MyGameData.currentSaleTime = MyGameData.SaleCD;
                if (UI_main.instance!=null)
                {
                    UI_main.instance.sailButton.gameObject.SetActiveRecursively(true);
                }            
            }
        }

        //遍历每个箱子的时间
        for (int i = 0; i < 4; i++) {
            // Advances exactly four chests, so playerChests must hold at least four entries.
            MyGameData.playerChests[i].decreaseTime(Time.fixedDeltaTime);
        }

        //免费宝箱时间计算 0或1状态
        if (MyGameData.freeChestNum == 0 || MyGameData.freeChestNum == 1) {
            // Counts down only while freeChestNum is 0 or 1, so at most two free chests build up;
            // each expiry resets the timer to 43200 seconds (12 hours) and adds one.
            if (MyGameData.freeChestTime >= 0) {
                MyGameData.freeChestTime -= Time.fixedDeltaTime;
                if (MyGameData.freeChestTime < 0) {
                    MyGameData.freeChestTime = 43200;
                    MyGameData.freeChestNum++;
                    MyGameData.isNewFreeBoxReaward = true;
                }
            }
        }

        // While AdTime is positive, ads stay hidden; once it runs out, it is clamped to 0 and the
        // flag is cleared.
        if (MyGameData.AdTime > 0) {
            MyGameData.AdTime -= Time.fixedDeltaTime;
            MyGameData.hideADByTime = true;
        } else {
            MyGameData.AdTime = 0;
            MyGameData.hideADByTime = false;
        }
    }

    public static void Flurry_Quick_Game_Inter(int quick_stage) {
        // Event helpers report 1-based indices, e.g. quick_stage 0 is sent as "1"; the win and
        // lose variants also call show_ad(3, 4).
        FlurryLogEventMap("Quick_Game", "quick_inter_", string.Empty + (quick_stage + 1));
    }
    public static void Flurry_Quick_Game_Win(int quick_stage) {
        FlurryLogEventMap("Quick_Game", "quick_win_", string.Empty + (quick_stage + 1));
        AMenu.mInstance.show_ad(3, 4);
    }
    public static void Flurry_Quick_Game_Lose(int quick_stage) {
        FlurryLogEventMap("Quick_Game", "quick_lose_", string.Empty + (quick_stage + 1));
        AMenu.mInstance.show_ad(3, 4);
    }
    public static void Flurry_NewPlayerGuide(int step) {
        Debug.Log("step： " + step);
        // Logs a step only when it is higher than any already logged, so repeated or earlier steps
        // are not sent again.
        if (step > NewPlayerGuide.lastStep)
        {
            FlurryLogEventMap("guide", "newPlayerGuide", string.Empty + step);
            NewPlayerGuide.lastStep = step;
        }
    }
    public static void Flurry_NewPlayerAssembleGuide(int step) {
        FlurryLogEventMap("guide", "newPlayerAssembleGuide", string.Empty + step);
    }
    // This is the first time to play level
    public static void Flurry_LevelFirstPlay(int levelindex) {
        FlurryLogEventMap("challenge", "challenge_firstPlay_", string.Empty + (levelindex + 1));
    }
    //Record the total number of times
    public static void Flurry_LevelTotalPlay(int levelindex) {
        FlurryLogEventMap("challenge", "challenge_totalPlay_", string.Empty + (levelindex + 1));
    }
    //The first win 
    public static void Flurry_LevelFirstWin(int levelindex) {
        FlurryLogEventMap("challenge", "challenge_firstwin_", string.Empty + (levelindex + 1));
    }
    // Wins of that level
    public static void Flurry_LevelWin(int levelindex) {
        FlurryLogEventMap("challenge", "challenge_win_", string.Empty + (levelindex + 1));
    }
    //Failure 
    public static void Flurry_Levellose(int levelindex) {
        FlurryLogEventMap("challenge", "challenge_lose_", string.Empty + (levelindex + 1));
    }
    //Open the chest 
    public static void Flurry_store_chest(int chest_num) {
        string chestName = string.Empty;
        // A chest_num outside 0–5 sends an empty name.
        switch (chest_num) {
            case 0:
                chestName = "store_golden";
                break;
            case 1:
                chestName = "store_royal";
                break;
            case 2:
                chestName = "store_legendary";
                break;
            case 3:
                chestName = "store_s_golden";
                break;
            case 4:
                chestName = "store_s_royal";
                break;
            case 5:
                chestName = "store_s_legendary";
                break;
        }
        FlurryLogEventMap("store", "chest", chestName);
    }
    public static void Flurry_carComp_inter(PlayerItemData playerItemData) {
        int typeId = playerItemData.typeId;
        int stage = playerItemData.stage + 0;
        // Groups every five stages, e.g. stage 7 gives 7/5 + 1 = 2.
        int levelup = (stage / 5 + 1);
        string category = string.Empty;
        // typeId below 5 gives car_body, 5–6 and 28 give lunTai, 7–11 peiJian, 12–27 weapon, and
        // anything above 28 leaves the category empty.
        if (typeId < 5) {
            category = "car_body";
        } else if (typeId < 7 || typeId == 28) {
            category = "lunTai";
        } else if (typeId < 12) {
            category = "peiJian";
        } else if (typeId < 28) {
            category = "weapon";
        }
        // The name comes from column 1 of the component's row in totalCompData.
        string name = MyGameData.totalCompData[typeId][1];
        FlurryLogEventMap(category, string.Empty + levelup, string.Empty + name);
    }
}
