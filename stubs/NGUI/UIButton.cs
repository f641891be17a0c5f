// Stand-in for NGUI's UIButton and UIPanel: the state sprites and clip offset the scripts set.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public string disabledSprite;
    public string pressedSprite;
    public string hoverSprite;
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}
