// Stand-in for the NGUI interface kit, not the kit: its widgets only hold the values that src/ sets.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    public float alpha = 1;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public bool isEnabled = true;
}

public class UI2DSprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class UI2DSpriteAnimation : MonoBehaviour
{
}

public class TweenAlpha : MonoBehaviour
{
}
