/*
 * Runs the top bar. Every frame it copies the cup, gold and diamond counts into their labels and
 * sets a title for the current screen. The gold and diamond buttons open the store by moving the
 * UI camera to storePos. The camera's previous spot is kept in the static lastPos, and closeStore
 * moves the camera back there. isOnStore is static and records whether the store is showing.
 */
using UnityEngine;

public class UI_up : MonoBehaviour
{

    public UILabel cupNum;
    public UILabel goldNum;
    public UILabel diamondNum;

    public UILabel upLebal;

    public Transform gold;
    public Transform diamond;
    public Transform cup;

    public Transform store;

    public static Vector3 lastPos = new Vector3(0, 0, 0);
    public Camera uiCamera;

    public static bool isOnStore=false;


    /// <summary>
    /// The store panel is placed at this same position in Start, so moving the camera here brings
    /// it into view.
    /// </summary>
    private Vector3 storePos = new Vector3(0, 5000f, 0);

    public static UI_up instance;

    void Start()
    {
        instance = this;

        // The store is parked far off-screen until the camera moves to it.
        store.localPosition = storePos;


        //open store
        UIEventListener.Get(gold.gameObject).onClick = openStore;
        UIEventListener.Get(diamond.gameObject).onClick = openStore2;

        diamond.gameObject.AddComponent<UI_ButtonPress>();
        gold.gameObject.AddComponent<UI_ButtonPress>();
    }

    public void openStore(GameObject go)
    {
        // Nothing opens while AMenu.mInstance.isYes() returns true.
        if (AMenu.mInstance.isYes())
            return;

        // If the camera is already at the store, nothing happens, so lastPos is not overwritten
        // with the store position.
        if (uiCamera.transform.localPosition != storePos)
        {

            UI_main.instance.backButton.gameObject.SetActiveRecursively(true);

            lastPos = uiCamera.transform.localPosition;
            Debug.Log("lastPos: " + lastPos);
            uiCamera.transform.localPosition = storePos;

            isOnStore = true;

            // Gold opens the first goods tab; openStore2 opens the second.
            MyStoreManager.instance.onTypeChooseClick(MyStoreManager.instance.buttonGoodsType[0].gameObject);
            
			// The feature view is hidden here, and closeStore shows it again only on the
			// challengeChoose screen.
			Platform.HideFeatureView();
        }
    }
    public void openStore2(GameObject go)
    {
        if (AMenu.mInstance.isYes())
            return;

        if (uiCamera.transform.localPosition != storePos)
        {
            UI_main.instance.backButton.gameObject.SetActiveRecursively(true);

            lastPos = uiCamera.transform.localPosition;
            Debug.Log("lastPos: " + lastPos);
            uiCamera.transform.localPosition = storePos;

            isOnStore = true;
            MyStoreManager.instance.onTypeChooseClick(MyStoreManager.instance.buttonGoodsType[1].gameObject);
			
			Platform.HideFeatureView();

        }
    }
    public void closeStore()
    {
        // This runs before the camera moves back to the position saved by either open method.
        UI_main.instance.setBackButton();

        Debug.Log("lastPos: " + lastPos);
        uiCamera.transform.localPosition = lastPos;
        isOnStore = false;
        
        if (MyGameData.currentScreen == MyScreen.challengeChoose)
        {
            Platform.ShowFeatureView();
        }
    }

    // Update is called once per frame
    void Update()
    {
        cupNum.text = MyGameData.cup.ToString();
        goldNum.text = MyGameData.money.ToString();
        diamondNum.text = MyGameData.diamond.ToString();

        // A screen with no case keeps the previous title.
        switch (MyGameData.currentScreen)
        {
            case MyScreen.main:
                upLebal.text = "工厂";
                break;

            case MyScreen.box:
                upLebal.text = "宝箱";
                break;

            case MyScreen.edit:
                upLebal.text = "装配";
                break;

            case MyScreen.test:
                upLebal.text = "测试";
                break;

            case MyScreen.challengeChoose:
                upLebal.text = "挑战";
                break;

            case MyScreen.challenge:
                upLebal.text = "挑战";
                break;
        }
    }

    void FixedUpdate()
    {
    }

}
