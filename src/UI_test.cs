/*
 * Runs the test-drive buttons. After a car body is selected, the object named test sets camera
 * type 0 and test2 sets camera type 1. Each then rebuilds the car from the current blueprint,
 * keeps the player through the scene change and loads the arena scene.
 */
using UnityEngine;

public class UI_test : MonoBehaviour
{

    public UIEventListener areaBtn = new UIEventListener();


    void Awake()
    {
        areaBtn.onPress += OnBtnPress;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnBtnPress(GameObject obj, bool isPress)
    {
        if(isPress==true)
        {
            // Until a body is selected, presses are ignored.
            if(AssembleCenter.bodySelected==false)
            {
                return;
            }
            
            if (this.name == "test")
            {
                Debug.Log("test");
                AssembleCenter.cameraType = 0;
                // Rebuilding from the saved blueprint means the car that is tested matches what
                // was saved.
                AssembleCenter.destroyCurrentCar();
                AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum]);

                // Without this, loading the next scene would destroy the car that was just built.
                DontDestroyOnLoad(AssembleCenter.player);
                Application.LoadLevel("changJing_leiTai");
            }
            else if (this.name == "test2")
            {
                Debug.Log("test2");
                AssembleCenter.cameraType = 1;
                AssembleCenter.destroyCurrentCar();
                AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum]);

                DontDestroyOnLoad(AssembleCenter.player);
                Application.LoadLevel("changJing_leiTai");
            }
        }
    }


}
