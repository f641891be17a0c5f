/*
 * Runs the chest-opening sequence. A chest model is shown over a backdrop, and tapping it plays
 * its opening animation; rewards are then drawn from MyGameData.currentBoxItemQueue. When
 * MyGameData.isGoodPhone is false, the whole queue is drained at once and the summary grid appears
 * after 2.5 seconds. Otherwise each item is shown one at a time as a card plus a 3D model, and
 * each tap advances to the next item until the queue is empty. Every drawn item is kept in
 * totalRewardDataList for the summary. canbeTouched ignores taps while a delayed step is pending,
 * and isOpeningBox stays true from showing the chest until the summary closes.
 */
using UnityEngine;
using System.Collections.Generic;
public class UI_newBox : MonoBehaviour
{ 
    /// <summary>
    /// Backdrop whose click opens the chest; it is shown with the chest and hidden by
    /// hideRewardChest.
    /// </summary>
    public Transform boxDiban;
    public DialogBox boxUI;
    /// <summary>
    /// Backdrop whose click handler is swapped: touchRewardItem while single items show, then
    /// closeRewardUI once the summary grid is up.
    /// </summary>
    public Transform itemDiban;
    public DialogItemShow itemUI;

    public Transform totalItemUI;
    /// <summary>
    /// Effects picked by stage % 5: index 0 for 2, 1 for 3, 2 for 4.
    /// </summary>
    public Transform[] openTexiao = new Transform[3];
    /// <summary>
    /// Effect last started by showRewardItemUI; hideRewardItem hides it.
    /// </summary>
    public Transform ceurrentBoxTeXiao;
    public Chest currentChest;
    public int currentChestNum;
    public PlayerItemData currentPLayerItemData;
    public Transform rewardBox;

    /// <summary>
    /// 3D reward models in the order shown; hideRewardItem destroys the last entry.
    /// </summary>
    public List<Transform> rewardItemList = new List<Transform>();
    /// <summary>
    /// Items in the order drawn; a card's index in this list fixes its grid slot and pop-in delay
    /// in showTotalReward.
    /// </summary>
    public List<PlayerItemData> totalRewardDataList = new List<PlayerItemData>();

    /// <summary>
    /// Cleared on an accepted tap and set again by showRewardItemModel, the delayed model step in
    /// touchRewardItem, and showTotalReward.
    /// </summary>
    public bool canbeTouched = true;

    public static UI_newBox instance;

    public Camera light_camera;

    /// <summary>
    /// Template cloned once per reward item in the summary grid.
    /// </summary>
    public DialogItemShow dialogItemShowINstance;
    /// <summary>
    /// Single tile reused for every summary; it is placed in the slot right after the item cards.
    /// </summary>
    public DialogGoldShow dialogGoldShow;

    public DialogGoldShow dialogDiamondShow;


    /// <summary>
    /// Clones made by showTotalReward, destroyed by closeRewardUI.
    /// </summary>
    public List<DialogItemShow> dialogItemShowList = new List<DialogItemShow>();

    /// <summary>
    /// False while summary tiles are still popping in; closeRewardUI ignores clicks until it turns
    /// true.
    /// </summary>
    bool rewardUICouldBeClosed;
    public static bool isOpeningBox;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        
    }

    void Update()
    {
    }

    public void showRewardChest(ref Chest chest,Transform boxParent)
    {
        currentChest = chest;
        if (boxParent.childCount != 0)
        {
            Debug.Log("showRewardChestº”oldº»Â");
            boxDiban.gameObject.SetActiveRecursively(true);
            rewardBox = boxParent.GetChild(0);
            rewardBox.localPosition = new Vector3(0, 0, 0);
            // The model keeps its old parent's world position after detaching, which is why
            // position is reset to the origin below.
            rewardBox.parent = null;
            rewardBox.name = "currentChest";
            rewardBox.localRotation = Quaternion.Euler(0, 160, 0);
            rewardBox.localScale = new Vector3(3, 3, 3);
            GameObject boxObject = rewardBox.gameObject;
            AssembleCenter.setItemLayer(ref boxObject, "moving");
             rewardBox.position = new Vector3(0, 0, 0);
            rewardItemList.Clear();
            // Assigning onClick replaces any earlier handler, so showing a chest again does not
            // stack handlers.
            UIEventListener.Get(boxDiban.gameObject).onClick = touchRewardBox;
            isOpeningBox = true;
        }
    }  
    public void showNewRewardChest(ref Chest chest)
    {
        currentChest = chest;
            Debug.Log("showRewardChestº”oldº»Â");
            boxDiban.gameObject.SetActiveRecursively(true);
            // The prefab is chosen by chest.key % 7. For example, key 15 loads box/UI_baoXiang_1.
            rewardBox = ( (GameObject)GameObject.Instantiate(Resources.Load("box/UI_baoXiang_" + chest.key % 7)) ).transform;
            rewardBox.localPosition = new Vector3(0, 0, 0);
            rewardBox.parent = null;
            rewardBox.name = "currentChest";
            rewardBox.localRotation = Quaternion.Euler(0, 160, 0);
            rewardBox.localScale = new Vector3(3, 3, 3);
            GameObject boxObject = rewardBox.gameObject;
            AssembleCenter.setItemLayer(ref boxObject, "moving");
            rewardBox.position = new Vector3(0, 0, 0);
            rewardItemList.Clear();
            UIEventListener.Get(boxDiban.gameObject).onClick = touchRewardBox;
            isOpeningBox = true;
    }


    void hideRewardChest()
    {
        boxDiban.gameObject.SetActiveRecursively(false);
        boxUI.gameObject.SetActiveRecursively(false);
        rewardBox.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Only the first tap is accepted; canbeTouched stays false until a later step sets it again.
    /// </summary>
    void touchRewardBox(GameObject gob)
    {
        if (canbeTouched)
        {  
            canbeTouched = false;
        }
        else
        {
            return;
        }
        
        // The 2.5-second delays below give this opening animation time to play before the chest is
        // hidden.
        rewardBox.animation.Play("Take 001");
        Debug.Log("MyGameData.currentBoxItemQueue.Count: " + MyGameData.currentBoxItemQueue.Count);
        if (!MyGameData.isGoodPhone)
        {
            // Low-end path: every queued item is moved into the summary list at once, so no
            // single-item step follows.
            while (MyGameData.currentBoxItemQueue.Count != 0)
            {
                PlayerItemData itemData = MyGameData.currentBoxItemQueue.Dequeue();
                
                totalRewardDataList.Add(itemData);
               
            }
            this.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                itemDiban.gameObject.SetActiveRecursively(true);
                hideRewardChest();
                showTotalReward();
            }, 2.5f));
        }
        else
        {
            currentPLayerItemData = MyGameData.currentBoxItemQueue.Dequeue();
            totalRewardDataList.Add(currentPLayerItemData);
            int typeid = currentPLayerItemData.typeId;
            // Column 1 of the typeId row is the model's resource name under lingjian/.
            string item_name = MyGameData.totalCompData[typeid][1];
            int thisStage = currentPLayerItemData.stage;
            Debug.Log("item_name: " + item_name);
            Debug.Log("thisStage: " + thisStage);

            // The card appears at 2.5 s and the model at 2.6 s. The model step re-enables taps, so
            // the next tap can advance.
            this.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                hideRewardChest();
                showRewardItemUI(currentPLayerItemData);
            }, 2.5f));

            this.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                hideRewardChest();
                showRewardItemModel(item_name, thisStage);
            }, 2.6f));
        }
    }

    /// <summary>
    /// Loads and places the 3D model for one reward. The name is set to path so setRewardItem can
    /// match it, the colour comes from the stage, and the model is recorded so hideRewardItem can
    /// destroy it.
    /// </summary>
    void showRewardItemModel(string path,int stage)
    {

        Debug.Log("showRewardItemModel: " + path);
        // Re-enables taps, letting the item backdrop advance to the next reward.
        canbeTouched = true;
        Object obj = Resources.Load("lingjian/" + path, typeof(GameObject));
        GameObject lingjian = (Object.Instantiate(obj)) as GameObject;
        lingjian.transform.parent = null;
        lingjian.gameObject.name = path;

        AssembleCenter.setColorByStage(ref lingjian, stage);


        lingjian.transform.localRotation = Quaternion.Euler(0, 135, 0);

        AssembleCenter.setItemLayer(ref lingjian, "moving");

        Debug.Log("lingjian.name:" + lingjian.name);

        // With no parent, the localPosition set by setRewardItem below replaces this position.
        lingjian.transform.position = new Vector3(0, 2.5f, 0);
        lingjian.AddComponent<BoxCollider>();
        setRewardItem(ref lingjian);
        rewardItemList.Add(lingjian.transform);
        AudioController.instance.play(AudioType.s_getitem);
    }

    /// <summary>
    /// Shows the item card and, unless Platform.isSmallPhone, a stage effect. stage % 5 of 0 or 1
    /// gives no effect, and 2, 3 and 4 pick openTexiao 0, 1 and 2. For example, stage 7 gives 7 % 5
    /// = 2, which plays openTexiao[0].
    /// </summary>
    void showRewardItemUI(PlayerItemData data)
    {

        if (!Platform.isSmallPhone)
        {
            Debug.Log("showRewardItemUI: "+data);
            int texiaoIndex = -1;
            if (data.stage % 5 < 2)
            {
                texiaoIndex = -1;
            }
            else if (data.stage % 5 == 2)
            {
                texiaoIndex = 0;
            }
            else if (data.stage % 5 == 3)
            {
                texiaoIndex = 1;
            }
            if (data.stage % 5 == 4)
            {
                texiaoIndex = 2;
            }

            if (texiaoIndex == 0 || texiaoIndex == 1 || texiaoIndex == 2)
            {
                ceurrentBoxTeXiao = openTexiao[texiaoIndex];

                GameObject go = ceurrentBoxTeXiao.gameObject;
                AssembleCenter.setItemLayer(ref go, "light");
                ceurrentBoxTeXiao.localPosition = new Vector3(0f, 30, 1);
                ceurrentBoxTeXiao.localScale = new Vector3(1f, 1f, 1f);

                ParticleSystem e = ceurrentBoxTeXiao.GetComponent<ParticleSystem>();
                e.gameObject.SetActiveRecursively(true);
                // Play is skipped if the effect is already running, so it is not restarted.
                if (!e.isPlaying)
                {
                    e.Play();
                }

            }
        }
        itemUI.gameObject.SetActiveRecursively(true);
        itemDiban.gameObject.SetActiveRecursively(true);
        itemUI.setDialogByData(data);
        itemUI.openScale();
        UIEventListener.Get(itemDiban.gameObject).onClick = touchRewardItem;
    }

    /// <summary>
    /// Sets each known model's display scale, position and rotation. Names not listed keep the
    /// defaults: scale 1, the origin, and a yaw of 135. For example, cheShen_xieShi_1 gets scale
    /// 0.6 at (0, 2.4, 0) with yaw 135.
    /// </summary>
    void setRewardItem(ref GameObject rewardItem)
    {

        Vector3 rightAngle = new Vector3(0, 135, 0);
        Vector3 poss = Vector3.zero;
        float scale = 1;

        string rewardName = rewardItem.name;
        Debug.Log("name: " + rewardName);
        switch (rewardName)
        {
            case "cheShen_tanKe_1":
                scale = 1; poss = new Vector3(0, 2.4f, 0);
                break;
            case "cheShen_xieShi_1":

                scale = 0.6f; poss = new Vector3(0.0f, 2.4f, 0f);
                break;
            case "cheShen_chanChe_1":

                scale = 0.9f; poss = new Vector3(0f, 2.4f, 0f);
                break;
            case "cheShen_feiJi_1":
                scale = 0.75f; poss = new Vector3(0f, 1.82f, 0f);
                break;
            case "cheShen_taiTan_1":
                scale = 0.65f; poss = new Vector3(0, 1.77f, 0f);
                break;
            case "lunTai_lvDai_1":
                scale = 2f; poss = new Vector3(0.5f, 4.1f, 0f);
                break;
            case "lunTai_xiaoLunTai_1":
                scale = 2.5f; poss = new Vector3(0.6f, 3.3f, 0f);
                break;
            case "lunTai_daLunTai_1":
                scale = 2f; poss = new Vector3(-1.2f, 4.2f, 0f);
                rightAngle = new Vector3(0, 30f, 0);
                break;
            case "peiJian_chanZi_1":
                scale = 1.2f; poss = new Vector3(-1f, 4.7f, 0f);
                break;
            case "peiJian_jiXieZhua_1":
                scale = 1.6f; poss = new Vector3(-1.3f, 4.2f, 0f);
                break;
            case "peiJian_qiZhongQi_1":
                scale = 2.5f; poss = new Vector3(0, 3.2f, 0f);
                break;

            case "peiJian_tanSheQi_1":
                scale = 1.7f; poss = new Vector3(-1.0f, 4.1f, 0f);
                break;

            case "peiJian_tuiJinQi_1":
                scale = 2.5f; poss = new Vector3(0f, 3.4f, 0f);
                break;
            case "wuQi_changJu_1":
                scale = 1.5f; poss = new Vector3(-1.9f, 4.3f, 0);
                break;
            case "wuQi_changMao_1":
                scale = 1.5f; poss = new Vector3(-3.7f, 4.0f, 0);
                rightAngle = new Vector3(0, 113.360f, 0);
                break;
            case "wuQi_daFeiBiao_1":
                scale = 2f; poss = new Vector3(0, 2f, 0);
                break;
            case "wuQi_dianCiPao_1":
                scale = 2.3f; poss = new Vector3(-0.25f, 2.2f, 0);
                rightAngle = new Vector3(0, 116f, 0);
                break;
            case "wuQi_dianZhuan_1":
                scale = 2f; poss = new Vector3(-1f, 3f, 0f);
                break;
            case "wuQi_duanJu_1":
                scale = 2.3f; poss = new Vector3(-2.1f, 3.6f, 0);
                rightAngle = new Vector3(0, 115f, 0);
                break;
            case "wuQi_genZhongDaoDan_1":
                scale = 2f; poss = new Vector3(0, 2.0f, 0f);
                break;
            case "wuQi_huoYanQiang_1":
                scale = 2f; poss = new Vector3(0f, 3.0f, 0f);
                rightAngle = new Vector3(0, 130f, 0);
                break;
            case "wuQi_jiaNongPao_1":
                scale = 2f; poss = new Vector3(-0.8f, 2.3f, 0);
                rightAngle = new Vector3(352, 120f, 10f);
                break;
            case "wuQi_jiaTeLin_1":
                scale = 2f; poss = new Vector3(0, 2.5f, 0);
                break;
            case "wuQi_lunChui_1":
                scale = 1.75f; poss = new Vector3(-0.33f, 1.64f, 0);
                rightAngle = new Vector3(0, 116, 0);
                break;
            case "wuQi_xiaoFeiBiao_1":
                scale = 2.3f; poss = new Vector3(-0.2f, 2.2f, 0f);
                rightAngle = new Vector3(0, 120f, 0);
                break;
            case "wuQi_yuanJu_1":
                scale = 2.3f; poss = new Vector3(-1.8f, 3.7f, 0f);
                rightAngle = new Vector3(0, 120f, 0);
                break;
            case "wuQi_zaChui_1":
                scale = 0.75f; poss = new Vector3(0.2f, 1.4f, 0);
                rightAngle = new Vector3(0, 115f, 0);
                break;
            case "wuQi_buLeiQi_1":
                scale = 2f; poss = new Vector3(0f, 2.2f, 0);
                break;
            case "wuQi_jiXieQuan_1":
                scale = 1.8f; poss = new Vector3(0f, 3.00f, 0);
                break;
        }
        // Applied after the switch, so every model, matched or not, gets all three values set.
        rewardItem.transform.localScale = Vector3.one * scale;
        rewardItem.transform.localPosition = poss;
        rewardItem.transform.localEulerAngles = rightAngle;

    }

    /// <summary>
    /// Hides the current item at once. After 0.3 s it shows the next card, then 0.1 s later that
    /// card's model, or it shows the summary when the queue is empty.
    /// </summary>
    void touchRewardItem(GameObject gob)
    {
        if (canbeTouched)
        {

            canbeTouched = false;
        }
        else
        {
            return;
        }
        hideRewardItem();
        this.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            // An empty queue leads to the summary, which re-enables taps and rewires the backdrop
            // to closeRewardUI.
            if (MyGameData.currentBoxItemQueue.Count != 0)
            {
                currentPLayerItemData = MyGameData.currentBoxItemQueue.Dequeue();
                totalRewardDataList.Add(currentPLayerItemData);
                int typeid = currentPLayerItemData.typeId;
                string item_name = MyGameData.totalCompData[typeid][1];
                int thisStage = currentPLayerItemData.stage;
                Debug.Log("item_name: " + item_name);
                showRewardItemUI(currentPLayerItemData);

                this.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                {
                    canbeTouched = true;
                    hideRewardChest();
                    showRewardItemModel(item_name, thisStage);
                }, 0.1f));

            }
            else
            {
                showTotalReward();
            }
        }, 0.3f));
    }

    void hideRewardItem()
    {
        // The last model in the list is the one currently on screen.
        Transform itemModel = rewardItemList[rewardItemList.Count - 1];
        if (itemModel.gameObject != null)
        {
            itemModel.gameObject.SetActiveRecursively(false);
            DestroyImmediate(itemModel.gameObject);
        }
        if (ceurrentBoxTeXiao != null)
        {
            ceurrentBoxTeXiao.gameObject.SetActiveRecursively(false);
        }
        itemUI.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Lays the drawn items out in a four-column grid. Slot i sits at x = -285 + 188 * (i % 4) and
    /// y = 75 - 164 * (i / 4), starts at scale zero, and pops in after 0.1 + 0.1 * i seconds. For
    /// example, i = 5 lands at (-97, -89) after 0.6 s.
    /// </summary>
    void showTotalReward()
    {
        int count = totalRewardDataList.Count;
        rewardUICouldBeClosed = false;
        for (int i = 0; i < count; i++)
        {
            // item_data and itemShow are declared inside the loop, so each delayed lambda keeps
            // its own card and data.
            PlayerItemData item_data = totalRewardDataList[i];

            // Each reward gets its own card copy; closing the summary destroys these copies.
            DialogItemShow itemShow = (DialogItemShow)Object.Instantiate(dialogItemShowINstance);
            dialogItemShowList.Add(itemShow);
            itemShow.transform.parent = totalItemUI;
            itemShow.transform.localScale = Vector3.zero;
            itemShow.transform.localPosition = new Vector3(-285 + 188 * (i % 4), 75 - 164 * (i / 4));
            


            this.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {

                itemShow.gameObject.SetActiveRecursively(true);
                itemShow.setDialogByData(item_data);
                itemShow.openScale();

            }, 0.1f + 0.1f * i));
            
        }

        if (currentChest.gold != 0)
        {
            dialogGoldShow.setGoldDialogByMoney(currentChest.gold);
            dialogGoldShow.transform.parent = totalItemUI;
            dialogGoldShow.transform.localScale = Vector3.zero;
            // Gold takes slot count; with 3 items that is slot 3 at (279, 75), shown at 0.4 s.
            dialogGoldShow.transform.localPosition = new Vector3(-285 + 188 * (count % 4), 75 - 164 * (count / 4));
            this.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                
                dialogGoldShow.gameObject.SetActiveRecursively(true);

                dialogGoldShow.openScale();

            }, 0.1f + 0.1f * count));

        }
        if (currentChest.diamond != 0)
        {
            // Diamond uses slot count + 1 whether or not a gold tile took slot count.
            int thisIndex = count + 1;
           dialogDiamondShow.setGoldDialogByDiamond(currentChest.diamond);
            dialogDiamondShow.transform.parent = totalItemUI;
            dialogDiamondShow.transform.localScale = Vector3.zero;
            dialogDiamondShow.transform.localPosition = new Vector3(-285 + 188 * (thisIndex % 4), 75 - 164 * (thisIndex / 4));
           this.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
           {
               rewardUICouldBeClosed = true;
               dialogDiamondShow.gameObject.SetActiveRecursively(true);

               dialogDiamondShow.openScale();

           }, 0.1f + 0.1f * thisIndex));

        }
        // Closing is allowed 0.4 + 0.1 * (count + 1) seconds in. With 3 items that is 0.8 s, after
        // the gold tile at 0.4 s and the diamond at 0.5 s.
        this.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            rewardUICouldBeClosed = true;
        }, 0.4f + 0.1f * (count + 1)));
        // The single-item path left taps disabled; the summary re-enables them.
        canbeTouched = true;
        itemUI.gameObject.SetActiveRecursively(false);
        UIEventListener.Get(itemDiban.gameObject).onClick = closeRewardUI;
    }

    /// <summary>
    /// Ignored until the tiles have finished appearing. It then clears the data, destroys the card
    /// clones and the chest model, and hides the summary.
    /// </summary>
    void closeRewardUI(GameObject gob)
    {
        if (rewardUICouldBeClosed)
        {
            rewardUICouldBeClosed = false;
            totalRewardDataList.Clear();
            foreach (DialogItemShow itemShow in dialogItemShowList)
            {
                Destroy(itemShow.gameObject);
            }
            dialogItemShowList.Clear();
            Destroy(rewardBox.gameObject);
            // This hides the reused gold and diamond tiles with the grid. The grid root itself is
            // then reactivated while its children stay hidden until the next summary shows them
            // one by one.
            totalItemUI.gameObject.SetActiveRecursively(false);
            totalItemUI.active = true;
            itemDiban.gameObject.SetActiveRecursively(false);
            isOpeningBox = false;
        }
    }
}
