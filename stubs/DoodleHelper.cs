// Stand-in for the publisher's helper SDK: its windows (UIWindowBase, Dialog and the SDK's own
// daily bonus, rate and exit dialogs) and its button listener helper. The SDK's own windows have
// no art here: showing one makes an empty window object of that kind.
using System;
using UnityEngine;

public class WindowData
{
    public bool destroyAfterHide;
}

public class UIWindowBase : MonoBehaviour
{
    public WindowData windowData = new WindowData();
    private Action onDestroyAction;

    public void SetOnDestroyAction(Action action)
    {
        onDestroyAction = action;
    }

    public void Dismiss()
    {
        gameObject.SetActiveRecursively(false);
        if (windowData.destroyAfterHide)
        {
            Destroy(gameObject);
        }
        if (onDestroyAction != null)
        {
            onDestroyAction();
        }
    }

    public static UIWindowBase ShowStatic(string prefabPath)
    {
        string name = prefabPath.Substring(prefabPath.LastIndexOf('/') + 1);
        GameObject go = new GameObject(name);
        Debug.Log("show window " + name);
        switch (name)
        {
            case "dialogDailyBonus":
                return go.AddComponent<Doodle.DialogDailyBonus>();
            case "dialogRate":
                return go.AddComponent<Doodle.DialogRate>();
            default:
                return go.AddComponent<Doodle.DialogExit>();
        }
    }
}

public abstract class Dialog : UIWindowBase
{
    public abstract int Key();

    public virtual void OnAwakeInit()
    {
    }

    void Awake()
    {
        OnAwakeInit();
    }
}

public interface OnButtonClickListener
{
    void OnButtonClick(string buttonName, int buttonId);
}

public class GameHelper
{
    // As the SDK's buttons do, a click is delivered only while the object's UIButton, if it has
    // one, is enabled.
    public static void InitButtonClickListener(GameObject go, int id, OnButtonClickListener listener)
    {
        UIButton button = go.GetComponent<UIButton>();
        UIEventListener.Get(go).onClick += delegate(GameObject clicked)
        {
            if (button == null || button.enabled) listener.OnButtonClick(clicked.name, id);
        };
    }
}

namespace Doodle
{
    public class DialogDailyBonus : Dialog
    {
        public override int Key() { return 1; }
    }

    public class DialogRate : Dialog
    {
        public override int Key() { return 2; }
    }

    public class DialogExit : Dialog
    {
        public override int Key() { return 3; }
    }
}
