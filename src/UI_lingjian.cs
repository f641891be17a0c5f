using UnityEngine;

public class UI_lingjian : MonoBehaviour {

    public UIEventListener areaBtn = new UIEventListener();
    GameObject car;
    GameObject ui_camera;

    int id;

    string path;

    GameObject mainCamera;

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
        
        if(isPress)
        {
			UnityEngine.Debug.Log("name:_"+this.name);

            // The object name must parse as an integer; any other name makes int.Parse throw.
            id = int.Parse(this.name);
            
			AssembleCenter.currentTypeID=id;

            // A press is ignored while an item is being dragged, though currentTypeID has already
            // been updated above.
            if (AssembleCenter.movingItem == null)
            {
                // Only ids 0 to 4 pick a car body sample; higher ids change only currentTypeID.
                if (id < 5)
                {
                   AssembleCenter.movingCarBodyInfo=BluePrintControl.carBodyInfoSample[id];
                }
            }
            else
            {
                return;
            }
        }   
    }

}
