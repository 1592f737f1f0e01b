// Replacement for NGUI (not NGUI's code): widgets, panels and roots. Nothing is drawn headless: each widget keeps what is
// set on it (size, depth, pivot, colour, text, sprite) and answers it back; alpha multiplies down the parent chain.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Common base of widgets and panels: something with an alpha that children multiply with.</summary>
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// <summary>Own alpha times the alpha of the nearest rect above.</summary>
	public virtual float finalAlpha
	{
		get
		{
			UIRect p = parent;
			return p != null ? alpha * p.finalAlpha : alpha;
		}
	}

	/// <summary>Nearest UIRect on a parent object.</summary>
	public UIRect parent
	{
		get
		{
			Transform t = transform.parent;
			while (t != null)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null) return r;
				t = t.parent;
			}
			return null;
		}
	}
}

/// <summary>No draw calls are built headless; the type is here for the callers that read a widget's one.</summary>
public class UIDrawCall : MonoBehaviour
{
	public int renderQueue = 3000;
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	// Plain fields, so that a prefab file sets them by these names.
	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int width = 100;
	public int height = 100;
	public int depth = 0;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	/// <summary>The panel that would draw this widget: nearest UIPanel on this object or above.</summary>
	public UIPanel panel
	{
		get { return NGUITools.FindInParents<UIPanel>(gameObject); }
	}

	/// <summary>Headless there is no renderer, so no draw call holds the widget.</summary>
	public UIDrawCall drawCall
	{
		get { return null; }
	}

	public Vector2 pivotOffset
	{
		get
		{
			Pivot mPivot = pivot;
			float x = (mPivot == Pivot.TopLeft || mPivot == Pivot.Left || mPivot == Pivot.BottomLeft) ? 0f
				: (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight) ? 1f : 0.5f;
			float y = (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight) ? 0f
				: (mPivot == Pivot.TopLeft || mPivot == Pivot.Top || mPivot == Pivot.TopRight) ? 1f : 0.5f;
			return new Vector2(x, y);
		}
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>Snaps the position to whole pixels; sprites and textures also take their native size.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3((float)Math.Round(pos.x), (float)Math.Round(pos.y), pos.z);
	}

	/// <summary>Hit areas are not computed headless (clicks are delivered by object path); the widget's size stays
	/// the one a collider would take.</summary>
	public void ResizeCollider() { }
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	public string text = "";
	/// <summary>The font the text is drawn with (a font prefab's UIFont).</summary>
	public UIFont bitmapFont;
	public int fontSize = 16;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public bool applyGradient = false;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public int maxLineCount = 0;

	public override string ToString() { return text; }
}

/// <summary>A bitmap font (the component of a font prefab): its material and size.</summary>
public class UIFont : MonoBehaviour
{
	public Material material;
	public UIAtlas atlas;
	public int defaultSize = 16;
}

/// <summary>A sprite entry of an atlas: its name and native size.</summary>
[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int width;
	public int height;
}

/// <summary>An atlas: its material and the list of its sprites (empty when the art is a placeholder).</summary>
public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		if (spriteList == null || string.IsNullOrEmpty(name)) return null;
		for (int i = 0; i < spriteList.Count; ++i)
			if (spriteList[i] != null && spriteList[i].name == name) return spriteList[i];
		// a blank atlas (its art is missing) holds every sprite asked of it, blank
		return spriteList.Count == 0 ? new UISpriteData { name = name } : null;
	}

	/// <summary>Names of the sprites starting with the prefix (all when empty), sorted.</summary>
	public List<string> GetListOfSprites(string prefix)
	{
		List<string> names = new List<string>();
		if (spriteList == null) return names;
		for (int i = 0; i < spriteList.Count; ++i)
		{
			UISpriteData s = spriteList[i];
			if (s != null && (string.IsNullOrEmpty(prefix) || s.name.StartsWith(prefix, StringComparison.Ordinal))) names.Add(s.name);
		}
		names.Sort(StringComparer.Ordinal);
		return names;
	}
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	public UIAtlas atlas;
	public string spriteName = "";
	public Type type = Type.Simple;

	[SerializeField] float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Math.Clamp(value, 0f, 1f); }
	}

	public UISpriteData GetAtlasSprite() { return atlas != null ? atlas.GetSprite(spriteName) : null; }

	/// <summary>Takes the sprite's native size when the atlas knows it.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sp = GetAtlasSprite();
		if (sp != null && sp.width > 0 && sp.height > 0 && type != Type.Sliced && type != Type.Tiled)
			SetDimensions(sp.width, sp.height);
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	/// <summary>Takes the texture's size (times the shown part of it).</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex != null && tex.width > 0 && tex.height > 0)
			SetDimensions((int)Math.Round(tex.width * uvRect.width), (int)Math.Round(tex.height * uvRect.height));
	}
}

public class UIPanel : UIRect
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

	[SerializeField] float mAlpha = 1f;

	public int depth = 0;
	public int sortingOrder = 0;
	public Clipping clipping = Clipping.None;
	/// <summary>Centre of the clipped area, before the clip offset.</summary>
	public Vector2 clipCenter = Vector2.zero;
	/// <summary>Size of the clipped area.</summary>
	public Vector2 clipSize = new Vector2(300f, 200f);
	/// <summary>How far the clipped area is moved (scroll views move it against their content).</summary>
	public Vector2 clipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Math.Clamp(value, 0f, 1f); }
	}

	/// <summary>Size of the screen in this UI's virtual pixels (the UIRoot's active height).</summary>
	public Vector2 GetWindowSize()
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		float sw = Screen.width > 0 ? Screen.width : 1f;
		float sh = Screen.height > 0 ? Screen.height : 1f;
		if (root == null) return new Vector2(sw, sh);
		float h = root.activeHeight;
		return new Vector2(h * sw / sh, h);
	}

	/// <summary>Size of the visible area: the clip size when clipping, else the window size.</summary>
	public Vector2 GetViewSize()
	{
		if (clipping != Clipping.None) return clipSize;
		return GetWindowSize();
	}

	/// <summary>Nothing is cached headless; widgets are read as they are.</summary>
	public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

	public Scaling scalingStyle = Scaling.Constrained;
	public int manualWidth = 1280;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
	public bool fitWidth = false;
	public bool fitHeight = true;

	/// <summary>Virtual height of the screen: the manual height, or more when the width must fit a narrower screen.</summary>
	public int activeHeight
	{
		get
		{
			if (scalingStyle == Scaling.Flexible)
				return Math.Clamp(Screen.height, minimumHeight, maximumHeight);
			float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : (float)manualWidth / manualHeight;
			float wanted = (float)manualWidth / manualHeight;
			if (fitWidth && (!fitHeight || aspect < wanted))
				return (int)Math.Round(manualWidth / aspect);
			return manualHeight;
		}
	}
}

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Side side = Side.Center;
	public Vector2 relativeOffset = Vector2.zero;
	public Vector2 pixelOffset = Vector2.zero;
	public bool runOnlyOnce = true;
}

public static class NGUIDebug
{
	public static void Log(params object[] objs)
	{
		Debug.Log("[NGUI] " + string.Join(", ", objs));
	}
}
