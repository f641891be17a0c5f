/*
 * Keeps the player's coin total, a sale deadline and a sale purchase count in memory, backed by
 * PlayerPrefs, behind a lazily created single instance. Instance builds the object and calls init
 * once. The coin and sale-count accessors also call init if it has not run, then write each change
 * straight back to PlayerPrefs. On the very first launch, init stores a sale deadline two days
 * ahead. The music, sound and score settings are not cached and read or write PlayerPrefs on every
 * access.
 */
using System;
using UnityEngine;

public class DoodlePref {
    /// <summary>
    /// Ticks in one day (864,000,000,000), used to push the sale deadline two days forward.
    /// </summary>
    public const long DAY = TimeSpan.TicksPerDay;
    private static DoodlePref _instance;
    private int userCoins;
    private bool initialized;
    public bool isFirstOpen;
    /// <summary>
    /// Absolute sale deadline in DateTime ticks, stored in PlayerPrefs as a string because
    /// PlayerPrefs has no long type.
    /// </summary>
    private long timeOnSale;
    private int OnSaleBuyCount;

    public static DoodlePref Instance {
        get {
            if (_instance == null) {
                _instance = new DoodlePref();
                _instance.init();
                Debug.Log("DPreferences initiliazed!");
            }
            return _instance;
        }
    }

    /// <summary>
    /// Whole seconds until the deadline, negative once it has passed; the integer division
    /// truncates toward zero, so 1.5 s left gives 1 and 0.5 s past gives 0.
    /// </summary>
    public long GetTimeOnSaleLeft() {
        return (timeOnSale - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
    }

    public void init() {
        if (initialized) {
            return;
        }
        initialized = true;
        // The default of 1 makes a missing key count as the first launch; setting the key to 0
        // below stops later launches from resetting the deadline.
        isFirstOpen = PlayerPrefs.GetInt("firstOpen", 1) == 1;
        if (isFirstOpen) {
            timeOnSale = DateTime.Now.Ticks + (2 * DAY);
            PlayerPrefs.SetString("timeOnSale", timeOnSale.ToString());
            PlayerPrefs.SetInt("firstOpen", 0);
        } else {
            try {
                // A missing key returns an empty string, which long.Parse rejects, so the catch
                // writes a fresh two-day deadline instead.
                timeOnSale = long.Parse(PlayerPrefs.GetString("timeOnSale"));
            } catch (Exception e) {
                Debug.Log(e.StackTrace);
                timeOnSale = DateTime.Now.Ticks + (2 * DAY);
                PlayerPrefs.SetString("timeOnSale", timeOnSale.ToString());
            }
        }
        OnSaleBuyCount = PlayerPrefs.GetInt("OnSaleBuyCount", 0);
        userCoins = PlayerPrefs.GetInt("UserCoins", 0);
    }

    public int GetOnSaleBuyCount() {
        if (!initialized) init();
        return OnSaleBuyCount;
    }

    public void SetOnSaleBuyCount(int count) {
        if (!initialized) init();
        OnSaleBuyCount = count;
        PlayerPrefs.SetInt("OnSaleBuyCount", OnSaleBuyCount);
    }

    public void AddCoins(int coins) {
        if (!initialized) init();
        userCoins += coins;
        PlayerPrefs.SetInt("UserCoins", userCoins);
    }

    public int GetUserCoins() {
        if (!initialized) init();
        return userCoins;
    }

    public void SaveCoins() {
        if (!initialized) init();
        // Writes the cached value again without changing it; AddCoins already saves on each call.
        PlayerPrefs.SetInt("UserCoins", userCoins);
    }

    public bool IsMusicOn {
        get { return GetBoolValue("MusicOn"); }
        set { SetBoolValue("MusicOn", value); }
    }

    public bool IsSoundOn {
        get { return GetBoolValue("SoundOn"); }
        set { SetBoolValue("SoundOn", value); }
    }

    public int Score {
        get { return PlayerPrefs.GetInt("Score", 0); }
        set { PlayerPrefs.SetInt("Score", value); }
    }



    public static bool GetBoolValue(string key, bool defaultValue = true) {
        // Stored as 1 or 0; a missing key returns defaultValue, so music and sound read as on
        // until first set.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1 ? true : false;
    }

    public static void SetBoolValue(string key, bool value) {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
