/*
 * Drives a store panel that has three tabs (gold, diamond, chest) over six goods slots found by
 * child path in Awake. Awake caches the slot parts, wires the clicks and opens the gold tab.
 * changeGoodsType then redraws icons, amounts and prices from the static tables, showing three
 * slots for chests and six otherwise. A goods click parses the slot number from the object's name
 * and passes it to buyGoods. buyGoods starts Platform billing for gold or diamonds, or spends
 * diamonds for a chest. currentGoodsType is the shared state that picks the branch in both the
 * redraw and the purchase.
 */
using UnityEngine;
using System;

public class MyStoreManager : MonoBehaviour
{
    public enum GoodsType
    {
        gold,
        diamond,
        Chest
    }

    public static MyStoreManager instance;

    public GameObject buttonClose;
    public GameObject dialogPrefab;
	/// <summary>
	/// The tab being shown and bought from; it is set by tab clicks and by a chest purchase that
	/// lacks diamonds.
	/// </summary>
	public GoodsType currentGoodsType=GoodsType.gold;
    public Transform[] buttonGoodsType;
    public Transform[] buttonGoodsTypeIcon;
    public Transform[] buttonGoods;
    public Transform[] goodsIcon;
    public UILabel[] priceLabel;
    public UILabel[] countLabel;
    public Transform[] moneyIcon;
    public Transform[] adFree;
	/// <summary>
	/// Index 0 is the selected-tab background and index 1 the unselected one. The per-tab icon
	/// arrays below use the opposite order, with 1 meaning selected.
	/// </summary>
	private string[] typeSpiriteName = new string[]{ "UI_xiaoXiaoKuang_2","UI_xiaoXiaoKuang_1"};
	private string[] typeSpiriteName_0 = new string[]{ "UI_mai_jinBi","UI_mai_jinBi_1"};
	private string[] typeSpiriteName_1 = new string[]{ "UI_mai_zuanShi","UI_mai_zuanShi_1"};
	private string[] typeSpiriteName_2 = new string[]{ "UI_mai_baoXiang","UI_mai_baoXiang_1"};

    /// <summary>
    /// Indexed by slot 0..5: slot i sells goodsGold[i] or goodsDiamond[i] for price[i]. For
    /// example, slot 2 shows 30000 gold at $9.99.
    /// </summary>
    public static int[] goodsDiamond = new int[]{50,130,300,650,1700,3500};
    public static int[] goodsGold = new int[]{5000,13000,30000,65000,170000,350000};
    /// <summary>
    /// Chest tables hold three entries, so chest slots are 0..2, and priceChest is charged in
    /// diamonds.
    /// </summary>
    public static int[] goodsChest = new int[] { 4, 5, 6 };
    public static float[] price = new float[]{1.99f,4.99f,9.99f,19.99f,49.99f,99.99f};
    public static int[] priceChest = new int[] { 49, 69, 99 };
    private string[] goldSpiriteName = new string[] { "UI_jinBi_2", "UI_jinBi_3", "UI_jinBi_4", "UI_jinBi_5", "UI_jinBi_6", "UI_jinBi_7" };
    private string[] diamondSpiriteName = new string[] { "UI_zuanShi_2", "UI_zuanShi_3", "UI_zuanShi_4", "UI_zuanShi_5", "UI_zuanShi_6", "UI_zuanShi_7" };
    private string[] chestSpiriteName = new string[] { "UI_baoXiang_4", "UI_baoXiang_5", "UI_baoXiang_6" };
    /// <summary>
    /// Multiplies MyGameData.stage when building the chest index; for example, stage 2 and slot 0
    /// give 2*7+4 = 18.
    /// </summary>
    private const int CHEST_LEVEL_COUNT = 7;
    private int bonusIndex = 0;
    public UI_main ui_main;

    void Awake()
    {
        instance = this;
        // The arrays are always rebuilt here, so any inspector values are replaced. Their sizes
        // match the 3 tabs, the 6 slots and the 5 adFree parts.
        buttonGoodsType = new Transform[3];
        buttonGoodsTypeIcon = new Transform[3];
        buttonGoods = new Transform[6];
        goodsIcon = new Transform[6];
        priceLabel = new UILabel[6];
        countLabel = new UILabel[6];
        moneyIcon = new Transform[6];
        adFree = new Transform[5];
        for (int i = 0; i < 3; i++)
        {
            // Tabs must be children named type_0..type_2, because onTypeChooseClick branches on
            // those names.
            buttonGoodsType[i] = transform.FindChild("type_" + i);
            buttonGoodsTypeIcon[i] = buttonGoodsType[i].FindChild("Sprite");
            UIEventListener.Get(buttonGoodsType[i].gameObject).onClick = onTypeChooseClick;
        }

        for (int i = 0; i < 6; ++i)
        {
            // Slot names end in digits 1..6, which onGoodsClick parses back into indices 0..5.
            // Each slot starts with gold art and text, and its price has no dollar sign until
            // changeGoodsType rewrites it.
            buttonGoods[i] = transform.FindChild("UI_gouMaiJieMian_diBan_da/UI_gouMaiJieMian_diBan_" + (i + 1));
            goodsIcon[i] = buttonGoods[i].transform.FindChild("UI_gouMaiJieMian_diBan_qian_1");
            ChangeButtonSpriteName(goodsIcon[i].gameObject, goldSpiriteName[i]);
            countLabel[i] = buttonGoods[i].transform.FindChild("UI_gouMaiJieMian_anNiu_1/Label_shuLiang").GetComponent<UILabel>();
            countLabel[i].text = "" + goodsGold[i];
            priceLabel[i] = buttonGoods[i].transform.FindChild("UI_gouMaiJieMian_anNiu_1/Label_qian").GetComponent<UILabel>();
            priceLabel[i].text = "" + price[i];
            moneyIcon[i] = buttonGoods[i].transform.FindChild("UI_gouMaiJieMian_anNiu_1/icon_qian");
            UIEventListener.Get(buttonGoods[i].gameObject).onClick = onGoodsClick;
            buttonGoods[i].gameObject.AddComponent<UI_ButtonPress>();//按钮动作
        }
        // adFree parts come from slots 1..5, so slot 0 has none.
        for (int i = 0; i < 5; i++)
        {
            if (i < 5)
            {
                adFree[i] = buttonGoods[i + 1].transform.FindChild("Sprite/Sprite");
            }
        }

		//默认为金币
		onTypeChooseClick ( buttonGoodsType[0].gameObject);
	}


    void onGoodsClick(GameObject go)
    {
        // Takes the last character of the name as the slot number; for example, a name ending in 4
        // gives index 3. A name that does not end in a digit makes int.Parse throw, and the coin
        // sound then never plays.
        int num = int.Parse(go.name.Substring(go.name.Length - 1)) - 1;
        buyGoods(num);
        AudioController.instance.play(AudioType.s_coin);
    }

    void buyGoods(int num)
    {
        
        Debug.Log("num: " + num);
        // Both lookups run for every type, so num must lie within 0..5 even for chests.
        int GetgoldCount = goodsGold[num];
        int GetDiamondCount = goodsDiamond[num];
        if (currentGoodsType == GoodsType.gold)
        {
            // Gold slots map to entries 0..5 of Platform.coinSkus and diamond slots to entries
            // 6..11.
            Platform.Billing(Platform.coinSkus[num]);
        }
        else if (currentGoodsType == GoodsType.diamond)
        {
            Platform.Billing(Platform.coinSkus[num+6]); 
        }
        else if (currentGoodsType == GoodsType.Chest)
        {
            // With goodsChest offsets 4..6, stage 0 and slot 1 give chest index 5.
            int chestIndex = MyGameData.stage * CHEST_LEVEL_COUNT + goodsChest[num];
            // Logs the chest attempt as 0..2 and, after payment succeeds, logs again as 3..5.
            Platform.Flurry_store_chest(num);
            // If enough diamonds are held, the price is deducted and saved, and the chest is
            // created, opened and shown. Each item in MyGameData.currentBoxItemList is then added
            // to the matching UI list. For example, buying slot 2 for 99 with 100 diamonds leaves
            // 1.
            if (MyGameData.diamond >= priceChest[num])
            {
                MyGameData.addDiamond(-1 * priceChest[num]);
                MyPrefsControl.writePlayerInfo();
                Platform.Flurry_store_chest(num + 3);
                MyGameData.newChest = new Chest(chestIndex, 0, BoxState.canBeOpened);
                MyGameData.newChest.openBox();
                UI_main.instance.ui_newBox.showNewRewardChest(ref MyGameData.newChest);
                int itemCount = MyGameData.currentBoxItemList.Count;
                for (int i = 0; i < itemCount; i++)
                {
                    PlayerItemData itemData = MyGameData.currentBoxItemList[i];
                    // getKindByTypeId returns a string that is parsed into the index for itemList
                    // and itemGrid, and the item is added at that list's current count.
                    int itemKind = int.Parse(MyGameData.getKindByTypeId(itemData.typeId));
                    UI_main.instance.addItemToUI(UI_main.instance.itemList[itemKind].Count, itemData, ref UI_main.instance.itemList[itemKind], ref UI_main.instance.itemGrid[itemKind]);
                }
                if (UI_main.instance != null)
                {
                    UI_main.instance.updateChooseType();
                }
            }
            else //钻石不足
            {
                // Instead of buying, the store switches to the diamond tab.
                currentGoodsType = GoodsType.diamond;
                changeGoodsType(currentGoodsType);
            }
        }
    }

    public void onTypeChooseClick(GameObject go)
    {
		// Tab clicks are ignored while AMenu.mInstance.isYes() is true. Awake's first call passes
		// through this check too, so AMenu.mInstance must already exist when the store wakes.
		if (AMenu.mInstance.isYes ()) {
			return;
		}
        // A name other than type_0..type_2 keeps the current type and simply redraws it.
        string name = go.name;
        if (name == "type_0")
        {
            currentGoodsType = GoodsType.gold;
        }
        else if (name == "type_1")
        {
            currentGoodsType = GoodsType.diamond;
        }
        else if (name == "type_2")
        {
            currentGoodsType = GoodsType.Chest;
        }
        changeGoodsType(currentGoodsType);
    }

    private void changeGoodsType(GoodsType goodsType0)
    {
        currentGoodsType = goodsType0;
        // The gold and diamond tabs show slots 3..5 and the adFree parts that the chest tab hides,
        // enlarge their own tab to 1.05, hide the currency icons and fill six slots with dollar
        // prices.
        if (currentGoodsType == GoodsType.gold)
        {
            for (int i = 3; i < 6; i++)
            {
                buttonGoods[i].gameObject.SetActiveRecursively(true);
            }
            for (int i = 0; i < 5; i++)
            {
                adFree[i].gameObject.SetActiveRecursively(true);
            }
			ChangeButtonSpriteName(buttonGoodsType[0].gameObject,typeSpiriteName[0]);
			ChangeButtonSpriteName(buttonGoodsType[1].gameObject,typeSpiriteName[1]);
			ChangeButtonSpriteName(buttonGoodsType[2].gameObject,typeSpiriteName[1]);
			ChangeButtonSpriteName(buttonGoodsTypeIcon[0].gameObject,typeSpiriteName_0[1]);
			ChangeButtonSpriteName(buttonGoodsTypeIcon[1].gameObject,typeSpiriteName_1[0]);
			ChangeButtonSpriteName(buttonGoodsTypeIcon[2].gameObject,typeSpiriteName_2[0]);
			buttonGoodsType[0].localScale= Vector3.one*1.05f;
			buttonGoodsType[1].localScale= Vector3.one;
			buttonGoodsType[2].localScale= Vector3.one;

			for (int j = 0; j < 6; j++) {
				// Reactivating an icon that is already active also reactivates any of its children
				// that are inactive.
				if (goodsIcon[j].gameObject.active) {
					goodsIcon[j].gameObject.SetActiveRecursively (true);
				}
				ChangeButtonSpriteName (goodsIcon [j].gameObject, goldSpiriteName [j]);
				Debug.Log(""+j);
				moneyIcon [j].gameObject.active = false;
				countLabel [j].text = "" + goodsGold [j];
				priceLabel [j].text = "$"+price [j];
			}
        }
        else if (currentGoodsType == GoodsType.diamond)
        {
            for (int i = 3; i < 6; i++)
            {
                buttonGoods[i].gameObject.SetActiveRecursively(true);
            }
            for (int i = 0; i < 5; i++)
            {
                adFree[i].gameObject.SetActiveRecursively(true);
            }
			ChangeButtonSpriteName(buttonGoodsType[0].gameObject,typeSpiriteName[1]);
			ChangeButtonSpriteName(buttonGoodsType[1].gameObject,typeSpiriteName[0]);
			ChangeButtonSpriteName(buttonGoodsType[2].gameObject,typeSpiriteName[1]);
			ChangeButtonSpriteName(buttonGoodsTypeIcon[0].gameObject,typeSpiriteName_0[0]);
			ChangeButtonSpriteName(buttonGoodsTypeIcon[1].gameObject,typeSpiriteName_1[1]);
			ChangeButtonSpriteName(buttonGoodsTypeIcon[2].gameObject,typeSpiriteName_2[0]);
			buttonGoodsType[0].localScale= Vector3.one;
			buttonGoodsType[1].localScale= Vector3.one*1.05f;
			buttonGoodsType[2].localScale= Vector3.one;

			for (int j = 0; j < 6; j++) {
				if (goodsIcon[j].gameObject.active) {
					goodsIcon[j].gameObject.SetActiveRecursively (true);
				}
				ChangeButtonSpriteName (goodsIcon [j].gameObject, diamondSpiriteName [j]);
				moneyIcon [j].gameObject.active = false;
				countLabel [j].text = "" + goodsDiamond [j];
				priceLabel [j].text = "$"+price [j];
			}
        }
        else if (currentGoodsType == GoodsType.Chest)
        {
			ChangeButtonSpriteName(buttonGoodsType[0].gameObject,typeSpiriteName[1]);
			ChangeButtonSpriteName(buttonGoodsType[1].gameObject,typeSpiriteName[1]);
			ChangeButtonSpriteName(buttonGoodsType[2].gameObject,typeSpiriteName[0]);
			ChangeButtonSpriteName(buttonGoodsTypeIcon[0].gameObject,typeSpiriteName_0[0]);
			ChangeButtonSpriteName(buttonGoodsTypeIcon[1].gameObject,typeSpiriteName_1[0]);
			ChangeButtonSpriteName(buttonGoodsTypeIcon[2].gameObject,typeSpiriteName_2[1]);
			buttonGoodsType[0].localScale= Vector3.one;
			buttonGoodsType[1].localScale= Vector3.one;
			buttonGoodsType[2].localScale= Vector3.one*1.05f;


            // The chest tab fills only slots 0..2, with diamond prices and a visible currency
            // icon. It then hides the adFree parts and slots 3..5, which the other tabs show
            // again.
            for (int j = 0; j < 3; j++)
            {
                ChangeButtonSpriteName(goodsIcon[j].gameObject, chestSpiriteName[j]);
                countLabel[j].text = "";
                priceLabel[j].text = "   " + priceChest[j];
                moneyIcon[j].gameObject.active = true;
                
            }
            for (int i = 0; i < 5; i++)
            {
                adFree[i].gameObject.SetActiveRecursively(false);
            }
            for (int i = 3; i < 6; ++i)
            {
                buttonGoods[i].gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Start, showSelf and both hideSelf overloads have empty bodies, so calling them has no
    /// effect.
    /// </summary>
    void Start()
    {
    }

    public void showSelf()
    {
    }

    public void hideSelf(GameObject go)
    {
    }

    public void hideSelf()
    {
    }


    public static void ChangeSpriteName(GameObject go, string spriteName)
    {
        // This works the same as the sprite swap in MyDailyBonusManager: a null object or a
        // missing UISprite leaves everything unchanged.
        if (go == null)
            return;
        UISprite sp = go.GetComponent<UISprite>();
        if (sp == null)
            return;
        sp.spriteName = spriteName;
        sp.MakePixelPerfect();  //调整精灵的尺寸到最精确
    }

    /// <summary>
    /// Sets all four button state sprites, so tab backgrounds keep the chosen art when they are
    /// pressed or hovered.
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

}
