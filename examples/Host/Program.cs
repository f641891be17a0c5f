// The start: does Unity's part for the game's scripts. It loads a scene (scene_main unless one is
// named) and reads commands from standard input, one a line; every Debug.Log line is printed.
//   tap|press|release PATH   a touch on GameObject.Find(PATH)
//   stick X Y | stick off    the on-screen joystick (GameLogicControl's joystick fields)
//   key KEYCODE              a key released (D, R, Escape)
//   gui TEXT                 a click on the OnGUI button with that text
//   wait SECONDS             runs that much game time
//   load SCENE               loads a scene
//   show PATH                prints an object: active, position, scale, label, sprite, button
//   focus on|off             the application gains or loses focus
//   quit                     quits the application, as the end of input does
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        EngineHost.LoadScene(args.Length > 0 ? args[0] : "scene_main");
        EngineHost.Frame();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "tap": EngineHost.Tap(GameObject.Find(arg)); break;
                case "press": EngineHost.Press(GameObject.Find(arg)); break;
                case "release": EngineHost.Release(GameObject.Find(arg)); break;
                case "stick": Stick(arg); break;
                case "key": EngineHost.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
                case "gui": EngineHost.ClickGui(arg); break;
                case "wait": EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "load": EngineHost.LoadScene(arg); break;
                case "show": Show(arg); break;
                case "focus": EngineHost.Focus(arg == "on"); break;
                case "":
                case "#": break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
            EngineHost.Frame();
        }
        EngineHost.Quit();
    }

    static void Stick(string arg)
    {
        GameLogicControl joystick = GameLogicControl.getInstance();
        joystick.isJoyStickPressed = arg != "off";
        if (arg == "off") return;
        string[] xy = arg.Split(' ');
        joystick.joyStickDir = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
        joystick.joystickend = joystick.joyStickDir;
    }

    // Finds inactive objects too, below an active root.
    static void Show(string path)
    {
        string[] parts = path.Split(new[] { '/' }, 2);
        GameObject root = GameObject.Find(parts[0]);
        Transform t = root == null ? null : parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
        if (t == null)
        {
            Console.WriteLine("> " + path + ": not found");
            return;
        }
        string text = "> " + path + ": active=" + t.gameObject.activeInHierarchy + " position=" + t.position + " scale=" + t.localScale;
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        UIButton button = t.GetComponent<UIButton>();
        if (label != null) text += " text=\"" + label.text + "\"";
        if (sprite != null) text += " sprite=" + sprite.spriteName + " fill=" + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + " size=" + sprite.width + "x" + sprite.height;
        if (button != null) text += " button=" + (button.enabled ? "enabled" : "disabled");
        Console.WriteLine(text);
    }
}
