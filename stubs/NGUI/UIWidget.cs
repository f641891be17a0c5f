// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UITexture): they keep the size,
// sprite, fill, text and alpha the scripts set. There is no atlas, so MakePixelPerfect leaves
// the size as it is.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public float alpha = 1f;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    public void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
}
