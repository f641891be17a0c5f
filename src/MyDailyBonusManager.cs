/*
 * Runs the seven-slot daily bonus dialog. It finds the day buttons under its transform, fills each
 * slot's reward icon and amount, marks slots as past, current or future, and pays out when the
 * current slot is clicked. Start reads two counters from Platform and uses the arrays that
 * OnAwakeInit filled. The first-cycle tables are shown while the got counter is below 6 and paid
 * while it is below 7; the Round tables are used after that. Paying adds gold and diamonds, saves
 * player data and advances the Platform counter.
 */
using UnityEngine;

public class MyDailyBonusManager : Dialog, OnButtonClickListener
{
    /// <summary>
    /// Sets the length of every reward table and slot array, and is the modulus applied to the
    /// Platform counters.
    /// </summary>
    private const int BONUS_ITEM_COUNT = 7;

    public static MyDailyBonusManager instance;

    public GameObject buttonClose;
    public GameObject dialogPrefab;
    public Transform[] buttonBonus;
    public Transform[] buttonBonusBg;
    public Transform[] checkedIcon;
    /// <summary>
    /// Past and future slots share one background name, so only the current slot looks different.
    /// </summary>
    private string bgYesterday = "UI_tongYong_1_a";
    private string bgToday = "UI_tongYong_1_aa";
    private string bgTomorrow = "UI_tongYong_1_a";

    /// <summary>
    /// Current claimable slot from Platform.GetBonusCount; Start treats -1 as no claimable slot, so
    /// no slot is highlighted and every click closes.
    /// </summary>
    private int bonusIndex = -1;
    /// <summary>
    /// Number of bonuses already taken, from Platform; it chooses which reward table is shown and
    /// which is paid.
    /// </summary>
    private int bonusGotIndex = -1;
    /// <summary>
    /// First-cycle rewards indexed by slot. Chest slots have 0 gold and 0 diamonds; for example,
    /// slot 1 pays only a chest built from dailyRewardChest[1] = 4.
    /// </summary>
    public static int[] dailyRewardGold = new int[BONUS_ITEM_COUNT] { 100, 0, 200, 0, 300, 0, 500 };
    public static int[] dailyRewardDiamond = new int[BONUS_ITEM_COUNT] { 0, 0, 0, 10, 0, 30, 0 };
    public static int[] dailyRewardChest = new int[BONUS_ITEM_COUNT] { 0, 4, 0, 0, 0, 0, 6 };
    /// <summary>
    /// Later-cycle rewards, shown and paid once the got counter has passed the first-cycle
    /// thresholds.
    /// </summary>
    public static int[] dailyRewardGoldRound = new int[BONUS_ITEM_COUNT] { 100, 0, 200, 0, 300, 0, 500 };
    public static int[] dailyRewardDiamondRound = new int[BONUS_ITEM_COUNT] { 0, 5, 0, 10, 0, 15, 20 };
    public static int[] dailyRewardChestRound = new int[BONUS_ITEM_COUNT] { 0, 0, 0, 0, 0, 0, 0 };

    public static bool hasFirstShown = false;

    public override int Key()
    {
        return 8;
    }

    public override void OnAwakeInit()
    {
        instance = this;
        windowData.destroyAfterHide = true;
        // Id 100 marks the close button; OnButtonClick tests for it before looking at slot ids
        // 0..6.
        GameHelper.InitButtonClickListener(buttonClose, 100, this);

        // When the inspector array is missing or not seven long, all three arrays are reallocated
        // and the slots are found as children UI_DAY_0..UI_DAY_6. Only on this path are their
        // UIButtons disabled.
        if (buttonBonus == null || buttonBonus.Length != BONUS_ITEM_COUNT)
        {
            buttonBonus = new Transform[BONUS_ITEM_COUNT];
            buttonBonusBg = new Transform[BONUS_ITEM_COUNT];
            checkedIcon = new Transform[BONUS_ITEM_COUNT];
            for (int i = 0; i < BONUS_ITEM_COUNT; i++)
            {
				buttonBonus[i] = transform.FindChild("UI_DAY_" + i);
                buttonBonus[i].GetComponent<UIButton>().enabled = false;
            }
        }

        // Runs on both paths, so buttonBonusBg and checkedIcon must already hold seven entries
        // here. Each check icon starts hidden, and each slot reports its own index as its button
        // id.
        for (int i = 0; i < BONUS_ITEM_COUNT; i++)
        {
            buttonBonusBg[i] = buttonBonus[i].FindChild("UI_kaiShiJieMian_DAY_1");
            checkedIcon[i] = buttonBonus[i].FindChild("UI_duiHao");
            checkedIcon[i].gameObject.SetActiveRecursively(false);
            GameHelper.InitButtonClickListener(buttonBonus[i].gameObject, i, this);
        }
    }

    /// <summary>
    /// Reads both counters, draws reward icons and amounts from the table chosen by bonusGotIndex,
    /// then sets backgrounds and check marks around the current slot.
    /// </summary>
    void Start()
    {
        bonusIndex = Platform.GetBonusCount();
        bonusGotIndex = Platform.GetBonusAlreadyGot();
        Debug.Log("bonusIndex: " + bonusIndex);
        Debug.Log("bonusGotIndex: " + bonusGotIndex);

        // Below 6 the first-cycle tables are shown: slots 1 and 6 carry chest sprites with empty
        // labels, and the other slots show gold or diamond amounts.
        if (bonusGotIndex < 6)
        {
            ChangeSpriteName(buttonBonus[0].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 5);
            ChangeSpriteName(buttonBonus[1].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_baoXiang_" + 4);
            ChangeSpriteName(buttonBonus[2].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 5);
            ChangeSpriteName(buttonBonus[3].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_zuanShi_" + 3);
            ChangeSpriteName(buttonBonus[4].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 5);
            ChangeSpriteName(buttonBonus[5].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_zuanShi_" + 4);
            ChangeSpriteName(buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 6);
            ChangeSpriteName(buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi_2").gameObject, "UI_baoXiang_" + 6);
            buttonBonus[0].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardGold[0];
            buttonBonus[2].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardGold[2];
            buttonBonus[4].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardGold[4];
            buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardGold[6];
            buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi_2/Label_shuLiang").GetComponent<UILabel>().text = "";

            buttonBonus[1].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "";

            buttonBonus[3].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardDiamond[3];
            buttonBonus[5].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardDiamond[5];
        }
        else
        {
            // From 6 on, the Round tables are shown. Diamond icons replace the chest icons in
            // slots 1 and 6, and their labels come from dailyRewardDiamondRound; for example, slot
            // 6 shows 500 gold and 20 diamonds.
            ChangeSpriteName(buttonBonus[0].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 5);
            ChangeSpriteName(buttonBonus[1].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_zuanShi_" + 4);
            ChangeSpriteName(buttonBonus[2].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 5);
            ChangeSpriteName(buttonBonus[3].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_zuanShi_" + 4);
            ChangeSpriteName(buttonBonus[4].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 5);
            ChangeSpriteName(buttonBonus[5].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_zuanShi_" + 4);
            ChangeSpriteName(buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 6);
            ChangeSpriteName(buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi_2").gameObject, "UI_zuanShi_" + 6);

			buttonBonus[1].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject.transform.localScale= new Vector3(0.7f,0.7f,0.7f);
			buttonBonus[3].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject.transform.localScale= Vector3.one*0.7f;
			buttonBonus[5].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject.transform.localScale= Vector3.one*0.7f;
			buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi_2").gameObject.transform.localScale= Vector3.one*0.7f;

            buttonBonus[0].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardGoldRound[0];
            buttonBonus[2].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardGoldRound[2];
            buttonBonus[4].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardGoldRound[4];
            buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardGoldRound[6];

            buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi_2/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardDiamondRound[6];

            buttonBonus[1].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardDiamondRound[1];

            buttonBonus[3].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardDiamondRound[3];
            buttonBonus[5].Find("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = "" + dailyRewardDiamondRound[5];
        }
        // Sizes every reward icon to its sprite after the swaps above; the second icon exists only
        // on slot 6.
        for (int i = 0; i < BONUS_ITEM_COUNT; i++)
        {
            buttonBonus[i].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
        buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi_2").gameObject.GetComponent<UISprite>().MakePixelPerfect();

        // With no claimable slot, slots up to bonusGotIndex mod 7 show as past with a check and
        // the rest as future. For example, a count of 9 gives 2, so slots 0..2 are checked.
        if (bonusIndex == -1)
        {
            bonusGotIndex = bonusGotIndex % BONUS_ITEM_COUNT;
            for (int i = 0; i < BONUS_ITEM_COUNT; i++)
            {
                ChangeButtonSpriteName(buttonBonus[i].gameObject, i > bonusGotIndex ? bgTomorrow : bgYesterday);
                checkedIcon[i].gameObject.SetActiveRecursively(i > bonusGotIndex ? false : true);
            }
            return;
        }

        // Wraps a non-negative count into 0..6; for example, 10 becomes 3. A negative count other
        // than -1 stays negative, so the range test below skips the highlight.
        bonusIndex = bonusIndex % BONUS_ITEM_COUNT;

        if (bonusIndex >= 0 && bonusIndex < BONUS_ITEM_COUNT)
        {
            // Only the current slot gets the today background and a live button, and only its id
            // passes the payout test in OnButtonClick.
            ChangeButtonSpriteName(buttonBonus[bonusIndex].gameObject, bgToday);
            buttonBonus[bonusIndex].GetComponent<UIButton>().enabled = true;
        }

        // Slots before the current one are marked past with a check, and slots after it are left
        // as future. For example, index 3 checks slots 0..2 and leaves 4..6 plain.
        for (int i = 0; i < BONUS_ITEM_COUNT; i++)
        {
            if (i != bonusIndex)
            {
                ChangeButtonSpriteName(buttonBonus[i].gameObject, i >= bonusIndex ? bgTomorrow : bgYesterday);
                checkedIcon[i].gameObject.SetActiveRecursively(i >= bonusIndex ? false : true);
            }
        }
    }

    public void OnButtonClick(string buttonName, int buttonId)
    {
        // A click on close, or on any slot that is not the current one, plays the button sound and
        // returns to the main UI; only the current slot goes on to pay.
        if (buttonId == 100 || buttonId != bonusIndex)
        {
            AudioController.instance.play(AudioType.s_button);
            UI_main.instance.daily2MainUIChange();
            return;
        }
        // The slot is disabled, given the past background and checked before any reward is added,
        // so it shows as taken while the rest of this method runs.
        if (buttonId >= 0 && buttonId < buttonBonus.Length && bonusIndex >= 0)
        {
            AudioController.instance.play(AudioType.s_coin);
            buttonBonus[bonusIndex % BONUS_ITEM_COUNT].GetComponent<UIButton>().enabled = false;
            ChangeButtonSpriteName(buttonBonus[bonusIndex % BONUS_ITEM_COUNT].gameObject, bgYesterday);
            checkedIcon[bonusIndex % BONUS_ITEM_COUNT].gameObject.SetActiveRecursively(true);
            // Until seven bonuses have been taken, the first-cycle tables pay. Slots 1 and 6 also
            // build a chest from dailyRewardChest, show it and open it; for example, slot 6 gives
            // 500 gold plus chest 6.
            if (bonusGotIndex < BONUS_ITEM_COUNT)
            {
                int GetgoldCount = dailyRewardGold[bonusIndex];
                int GetDiamondCount = dailyRewardDiamond[bonusIndex];
                if (bonusIndex == 1 || bonusIndex == 6)
                {
                    Chest chest = new Chest(dailyRewardChest[bonusIndex], 0, BoxState.canBeOpened);
                    UI_newBox.instance.showNewRewardChest(ref chest);
                    chest.openBox();
                    UI_main.instance.addNewItemToUI();
                }
                MyGameData.addMoney(GetgoldCount);
                MyGameData.addDiamond(GetDiamondCount);
                // Player data is saved first, and then the Platform counter that the next Start
                // reads is advanced; the same order is used in both branches.
                MyPrefsControl.writePlayerInfo();
                Platform.SetBonusCount();
            }
            else
            {
                // From the seventh bonus on, the Round tables pay by slot and no chest is built;
                // for example, slot 1 gives 0 gold and 5 diamonds.
                int Round = bonusIndex % BONUS_ITEM_COUNT;
                int GetgoldCount = dailyRewardGoldRound[Round];
                int GetDiamondCount = dailyRewardDiamondRound[Round];
                MyGameData.addMoney(GetgoldCount);
                MyGameData.addDiamond(GetDiamondCount);
                MyPrefsControl.writePlayerInfo();
                Platform.SetBonusCount();
            }
        }
    }

    public static void ChangeSpriteName(GameObject go, string spriteName)
    {
        // A null object or a missing UISprite returns without changing anything.
        if (go == null)
            return;
        UISprite sp = go.GetComponent<UISprite>();
        if (sp == null)
            return;
        sp.spriteName = spriteName;
        sp.MakePixelPerfect();  //调整精灵的尺寸到最精确
    }

    /// <summary>
    /// Also sets all four UIButton state sprites to the same name, so press, hover and disabled
    /// states keep the new background.
    /// </summary>
    public static void ChangeButtonSpriteName(GameObject go, string spriteName)
    {
        ChangeSpriteName(go, spriteName);
        UIButton uiButton = go.GetComponent<UIButton>();
        if (uiButton == null)
            return;
        uiButton.normalSprite = spriteName;
        uiButton.disabledSprite = spriteName;
        uiButton.pressedSprite = spriteName;
        uiButton.hoverSprite = spriteName;
    }

    void Update()
    {
    }
}
