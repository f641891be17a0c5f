/*
 * Runs the options dialog that switches music and sound on and off. Start wires the click and
 * press handlers and shows each label and icon from the MyGameData flags. setMusic and setSound
 * flip their flag, swap the label and icon, change playback, and save the settings through
 * MyPrefsControl.writeSound. closeScale replaces BaseDialog's close with a shrink tween that
 * deactivates the dialog when it finishes. Awake publishes the component through the static
 * instance.
 */
using UnityEngine;

public class UI_option : BaseDialog {
    public Transform soundButton;
    public Transform musicButton;

    public UILabel sound_on_off;
    public UILabel music_on_off;

    public UISprite sound_icon;
    public UISprite music_icon;

    public Transform exit;

    private Vector3 originScale = Vector3.one;

    public static UI_option instance;

    void Awake()
    {
        // If several of these components exist, the last one to wake is the one stored here.
        instance = this;
    }

	// Use this for initialization
	void Start () {
        UIEventListener.Get(exit.gameObject).onClick = exitClick;
        UIEventListener.Get(musicButton.gameObject).onClick = setMusic;
        UIEventListener.Get(soundButton.gameObject).onClick = setSound;

        UIEventListener.Get(soundButton.gameObject).onPress = ButtonPress;
        UIEventListener.Get(musicButton.gameObject).onPress = ButtonPress;

        // The exit button gets a UI_ButtonPress component, while sound and music use ButtonPress
        // below.
        exit.gameObject.AddComponent<UI_ButtonPress>();

        // The dialog opens showing the stored flags rather than a default.
        if (MyGameData.MusicOn)
        {
            music_on_off.text = "ON";
            music_icon.spriteName = "UI_yinYue_kaiQi";
            music_icon.MakePixelPerfect();
        }
        else
        {
            music_on_off.text = "OFF";
            music_icon.spriteName = "UI_yinYue_guanBi";
            music_icon.MakePixelPerfect();
        }

        if (MyGameData.SoundOn)
        {
            sound_on_off.text = "ON";
            sound_icon.spriteName = "UI_yinXiao_kaiQi";
            sound_icon.MakePixelPerfect();
        }
        else
        {
            sound_on_off.text = "OFF";
            sound_icon.spriteName = "UI_yinXiao_guanBi";
            sound_icon.MakePixelPerfect();
        }
	}
 
    void exitClick(GameObject go)
    {
        closeScale(0.3f);
        


    }

    void setMusic(GameObject go)
    {
        if (MyGameData.MusicOn)
        {
            MyGameData.MusicOn = false;
            music_on_off.text = "OFF";
            music_icon.spriteName = "UI_yinYue_guanBi";
            music_icon.MakePixelPerfect();
            // Everything is stopped first so the click sound played next is not cut off.
            AudioController.instance.stopAll();
            AudioController.instance.play(AudioType.s_button);
        }
        else
        {
            MyGameData.MusicOn = true;
            music_on_off.text = "ON";
            music_icon.spriteName = "UI_yinYue_kaiQi";
            music_icon.MakePixelPerfect();

             // The track to restart comes from the screen: the main screen plays m_main. Otherwise
             // quickSceneNum 0 plays arena, 1 plays ship, 2 plays rome, and any other value plays
             // arena.
             AudioController.instance.play(AudioType.s_button);
            if (MyGameData.currentScreen == MyScreen.main)
            {
                AudioController.instance.play(AudioType.m_main);
            }
            else
            {

                if (AssembleCenter.quickSceneNum == 0)
                {
                    AudioController.instance.play(AudioType.m_arena);

                }
                else if (AssembleCenter.quickSceneNum == 1)
                {
                    AudioController.instance.play(AudioType.m_ship);

                }
                else if (AssembleCenter.quickSceneNum == 2)
                {
                    AudioController.instance.play(AudioType.m_rome);
                }
                else
                {
                    AudioController.instance.play(AudioType.m_arena);
                }
            }
        }
        // This runs after either branch, so the new music flag is saved.
        MyPrefsControl.writeSound();
    }

    void setSound(GameObject go)
    {
        if(MyGameData.SoundOn)
        {
            MyGameData.SoundOn = false;
            sound_on_off.text = "OFF";
            sound_icon.spriteName = "UI_yinXiao_guanBi";
            sound_icon.MakePixelPerfect();
        }
        else
        {
            sound_icon.spriteName = "UI_yinXiao_kaiQi";
            sound_icon.MakePixelPerfect();
            MyGameData.SoundOn = true;
            sound_on_off.text = "ON";
            // The click is played only when sound is turned on, never when it is turned off.
            AudioController.instance.play(AudioType.s_button);
        }
        MyPrefsControl.writeSound();
    }

    public override void closeScale(float time)
    {
        // BeforeClose and AfterClose are empty overrides in this class.
        BeforeClose();

        isOpen = false;

        // The tween takes 70% of the given time; the 0.3 passed by exitClick gives 0.21 s.
        TweenScale ts = TweenScale.Begin(gameObject, time*0.7f, new Vector3(0, 0, 0));
        ts.SetOnFinished(() =>
        {
            // The dialog is deactivated only when the tween ends, but AfterClose below runs at
            // once.
            gameObject.SetActiveRecursively(false);

        });



        AfterClose();
    }

	// Update is called once per frame
	void Update () {
	
	}
    protected override void BeforeClose()
    {
    }

    protected override void AfterClose()
    {

    }

    private void ButtonPress(GameObject button, bool isPressed)
    {
        if (isPressed)
        {
            // While pressed, the button shrinks to 0.9 of its original scale and returns on
            // release.
            TypeChooseIconScale(button.transform, 0.3f, originScale*0.9f);
        }
        else
        {
            TypeChooseIconScale(button.transform, 0.3f, originScale);
        }
    }
    public void TypeChooseIconScale(Transform trMove, float duration, Vector3 scale)
    {
        TweenScale.Begin(trMove.gameObject, 0.3f, scale);
    }


}
