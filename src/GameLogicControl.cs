/*
 * Shared game input state lives behind a lazily created singleton: a table of per-button flags
 * keyed by name, the joystick's press state, end point and direction, and a game time. Each
 * MybuttonControl only stores two flags that callers set and read back, and nothing here changes
 * them on its own. Calling dispose drops the singleton, so the next getInstance starts from a new
 * object.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections.Generic;

public class GameLogicControl {

    private static GameLogicControl instance = null;

    public Dictionary<string, MybuttonControl> buttonDictionary;
    public bool isJoyStickPressed = false;
    public Vector2 joystickend;
    public Vector2 joyStickDir;
    public float gameTime;

    public GameLogicControl()
    {
        buttonDictionary = new Dictionary<string, MybuttonControl>();
    }

    /// <summary>
    /// Not thread-safe; callers are expected on the Unity main thread. After dispose the next call
    /// builds a fresh instance with an empty button dictionary.
    /// </summary>
    public static GameLogicControl getInstance()
    {
        if (instance == null)
        {
            instance = new GameLogicControl();
        }
        return instance;
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so entries added through it are seen by
    /// every holder of the singleton.
    /// </summary>
    public Dictionary<string, MybuttonControl> getbuttonDictionary()
    {
        return buttonDictionary;
    }

	public void update() {

	}

	public static void dispose(){
		instance = null;
	}
}

public class MybuttonControl
{
    public int id = -1;
    public string name;
		/// <summary>
		/// Changed only through setButtonPressedForOnce; reading it never clears it.
		/// </summary>
		private bool button_pressed_once;
		private bool isHold;

    public MybuttonControl(int id0, string name0)
    {
        id = id0;
        name = name0;
    }
	
	public void setHold(bool b){
		isHold=b;
	}
	
	public bool isBeenHold(){
		return isHold;
	}

	public void setButtonPressedForOnce(bool b){
		button_pressed_once=b;
	}

	public bool isButtonPressedForOnce(){
		return button_pressed_once;
	}
}
