/*
 * Sets up and runs one battle ability button. Start walks the current blueprint's holes for the
 * first part with an ID from 7 to 11 whose name is not yet a key in GameLogicControl's button
 * dictionary. It registers a MybuttonControl under that name, gives the GameObject the same name,
 * shows the button, and picks the icon and cooldown length. A press during onGame marks the
 * dictionary entry as pressed and held, then starts the cooldown. FixedUpdate drains cdSprite
 * until the button can be used again. buttonIsPressed is static, so every instance shares it.
 */
using UnityEngine;

public class UI_battleButton : UI_myButton
{

    //三个cd 需要加载的东西
    public Transform cdTr;
    public UISprite cdSprite;
    public UISprite iconSprite;

    BluePrint currentBluePrint;
	int peijianID;

	Transform thisButton;
	UISprite peijian_button_sprite;
	
    const int peiJian_chanZi_ID = 7;
    const int peiJian_tuiJinQi_ID = 8;
    const int peiJian_jiXieZhua = 9;
    const int peiJian_qiZhongQi = 10;
    const int peiJian_tanSheQi = 11;

    /// <summary>
    /// One flag for all instances: each Awake resets it to false, and a release on any button
    /// clears it.
    /// </summary>
    public static bool buttonIsPressed;

    public bool buttonCanBeUsed = true;

    /// <summary>
    /// This default is overwritten in Start by the matched part's cooldown.
    /// </summary>
    public float cdTime = 3;//三秒CD时间
    public float cdCurrentTime = 3;

    static UI_battleButton()
    {
    }

    void Awake()
    {
        buttonIsPressed = false;

    }
	// Use this for initialization
	void Start ()
	{
		thisButton=this.transform;
		peijian_button_sprite=thisButton.GetComponent<UISprite>();
		// The button stays hidden unless the loop below finds a part it can claim.
		this.gameObject.SetActiveRecursively(false);
		
		currentBluePrint=AssembleCenter.currentBluePrint;
		int num=currentBluePrint.getHoleNum();

        UnityEngine.Debug.Log("peijian_button_sprite");

		for(int n=0;n<num;n++)
		{
			// This local hides the field of the same name until the field is set after the type
			// check.
			int peijianID=currentBluePrint.getWeaponTypeID(n);
			// Only part IDs 7 to 11 get a button; any other ID skips to the next hole.
			switch(peijianID)
			{
                case peiJian_chanZi_ID:
                case peiJian_jiXieZhua:
                case peiJian_qiZhongQi:
                case peiJian_tanSheQi:
                case peiJian_tuiJinQi_ID:
                    break;
				default:
				{
					continue;
				}
			}

			this.peijianID=peijianID;

            // Column 1 of the part's row becomes both the dictionary key and the GameObject name.
            // PeijianPress finds its entry through gameObject.name, so the two must match.
            string peijianRealName = MyGameData.totalCompData[peijianID][1];

            switch (peijianID)
            {
                case peiJian_chanZi_ID:
                    iconSprite.spriteName = "UI_zhanDou_anNiu_chanZi_1";
                    cdTime = 1f;
                    break;
                case peiJian_jiXieZhua:
                    iconSprite.spriteName = "UI_zhanDou_anNiu_jiXieZhua_1";
                    cdTime = 3f;
                    break;
                case peiJian_qiZhongQi:
                    iconSprite.spriteName = "UI_zhanDou_anNiu_huDun_1";
                    cdTime = 6f;
                    break;
                case peiJian_tanSheQi:
                    iconSprite.spriteName = "UI_zhanDou_anNiu_tanSheQi_1";
                    cdTime = 1f;
                    break;
                case peiJian_tuiJinQi_ID:
                    iconSprite.spriteName = "UI_zhanDou_anNiu_tuiJinQi_1";
                    cdTime = 3f;
                    break;
            }

			//重建Dictionary.value
			if(!GameLogicControl.getInstance().getbuttonDictionary().ContainsKey(peijianRealName))
			{
				thisButton.gameObject.SetActiveRecursively(true);
				thisButton.gameObject.name=peijianRealName;
                GameLogicControl.getInstance().getbuttonDictionary().Add(peijianRealName, new MybuttonControl(peijianID, peijianRealName));
				// Each button claims at most one part.
				break;
			}
		}

        UIEventListener.Get(this.gameObject).onClick = ClickPeijian;
        UIEventListener.Get(this.gameObject).onPress = PeijianPress;

        cdSprite.fillAmount = 0;
	}
	
    public void PeijianPress(GameObject button, bool isPressed)
    {
        if (BattleControlCenter.myGameState != BattleControlCenter.GameState.onGame)
        {
            return;
        }
        if (isPressed)
        {
            // A press during cooldown is ignored, but the release below is still handled.
            if (!buttonCanBeUsed)
            {
                return;
            }

            buttonIsPressed = true;
            GameLogicControl.getInstance().getbuttonDictionary()[gameObject.name].setButtonPressedForOnce(true);
            GameLogicControl.getInstance().getbuttonDictionary()[gameObject.name].setHold(true);
            TypeChooseIconScale(button.transform, 0.1f, new Vector3(0.9f, 0.9f, 0.9f));

            buttonCanBeUsed = false;
            cdCurrentTime = cdTime;
            // A full fill marks the start of cooldown; updateCD drains it back to 0.
            cdSprite.fillAmount = 1;
        }
        else
        {
            buttonIsPressed = false;
            GameLogicControl.getInstance().getbuttonDictionary()[gameObject.name].setHold(false);
            TypeChooseIconScale(button.transform, 0.1f, Vector3.one);
        }
    }
    
	void ClickPeijian(GameObject gob)
	{
	}

    void FixedUpdate()
    {
        updateCD();
    }

    void updateCD()
    {
        if (!buttonCanBeUsed)
        {
            // This value counts down, but it is the fill amount that decides when the button is
            // usable again.
            cdCurrentTime -= Time.fixedDeltaTime;

            // Example: with cdTime 3 and a 0.02 s step, each step removes 1/150 of the fill, so
            // the fill reaches 0 after about 150 steps, or 3 s.
            cdSprite.fillAmount -= Time.fixedDeltaTime / cdTime;

            if (cdSprite.fillAmount <= 0)
            {
                buttonCanBeUsed = true;
            }
        }
    }
}
