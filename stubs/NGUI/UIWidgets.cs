// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UIPanel, UIButton, UISlider, UIAtlas): they keep what is set on them.
using UnityEngine;

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right }
}

// alpha を持つ物 (ウィジェットとパネル) の基底
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[field: SerializeField] public Color color { get; set; } = Color.white;
	[field: SerializeField] public int width { get; set; } = 100;
	[field: SerializeField] public int height { get; set; } = 100;
	[field: SerializeField] public int depth { get; set; }
	public override float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
}

public class UILabel : UIWidget
{
	[field: SerializeField] public string text { get; set; } = "";
	[field: SerializeField] public NGUIText.Alignment alignment { get; set; }
	[field: SerializeField] public int fontSize { get; set; } = 16;
	[field: SerializeField] public int maxLineCount { get; set; }
}

public class UIBasicSprite : UIWidget
{
	[field: SerializeField] public float fillAmount { get; set; } = 1f;
}

public class UISprite : UIBasicSprite
{
	[field: SerializeField] public UIAtlas atlas { get; set; }
	[field: SerializeField] public string spriteName { get; set; }
}

public class UIAtlas : MonoBehaviour { }

public class UIPanel : UIRect
{
	[field: SerializeField] public override float alpha { get; set; } = 1f;
	[field: SerializeField] public Vector4 baseClipRegion { get; set; }
}

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
}

/// <summary>
/// Unlike NGUI's UIButton, this stub has no onClick list and no state colours, so a press reaches
/// no handler.
/// </summary>
public class UIButton : UIButtonColor { }

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }
