/*
 * Runs one save-slot button. Its GameObject name selects the slot key. Update dims any slot that
 * is not the current blueprint, and pressing a different slot makes its blueprint current,
 * rebuilds the car from it and saves the blueprints.
 */
using UnityEngine;

public class UI_save : MonoBehaviour
{

    public UIEventListener areaBtn = new UIEventListener();

    int key;

    UITexture uiTexture;

    void Awake()
    {
        areaBtn.onPress += OnBtnPress;
        // A name other than save0, save1 or save2 leaves key at 0, the same as save0.
        if (this.name == "save0")
        {
            key = 0;
        }
        else if (this.name == "save1")
        {
            key = 1;
        }
        else if (this.name == "save2")
        {
            key = 2;
        }
        // Update reads uiTexture every frame, so the object needs a UITexture component.
        uiTexture = (UITexture)GetComponent("UITexture");

    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (AssembleCenter.currentBluePrintNum == key)
        {
            uiTexture.alpha = 1f;
        }
        else
        {
            uiTexture.alpha = 0.6f;
        }
    }

    public void OnBtnPress(GameObject obj, bool isPress)
    {
        if (isPress == true)
        {
            // Pressing the slot that is already selected does nothing, so the car is not rebuilt.
            if (AssembleCenter.currentBluePrintNum != key)
            {
                AssembleCenter.currentBluePrintNum = key;

                AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[key];

                // The old car is destroyed before the new one is built, so only one car exists at
                // a time.
                AssembleCenter.destroyCurrentCar();

                AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[key]);
                MyPrefsControl.writeBluePrints();

            }
        }
    }
}
