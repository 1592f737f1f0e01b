// Replacement for NGUI (not NGUI's code): input. There is no touch screen headless: the host (stubs/Player) stands in
// for it by setting UICamera.currentTouch / currentTouchID / currentCamera and sending the messages OnPress(true),
// OnPress(false) and OnClick to the object clicked. UIButton, UIEventListener and UIPlayTween answer those messages.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	/// <summary>One touch (or the mouse): where it is and what it pressed.</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject pressed;
		public GameObject current;
		public GameObject dragged;
		public float pressTime;
		public bool dragStarted;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	/// <summary>Layers whose objects get events from this camera (the game's lock manager takes layers out of it).</summary>
	public LayerMask eventReceiverMask = -1;

	/// <summary>The touch being delivered, its id (-1 the left mouse button / first touch) and the camera it came through.</summary>
	public static MouseOrTouch currentTouch = null;
	public static int currentTouchID = -100;
	public static Camera currentCamera = null;
	/// <summary>World position of the last event's hit.</summary>
	public static Vector3 lastWorldPosition = Vector3.zero;
	/// <summary>Screen position of the last event.</summary>
	public static Vector2 lastEventPosition = Vector2.zero;
	public static GameObject hoveredObject;
	public static GameObject selectedObject;

	/// <summary>Event cameras that are enabled, in the order they were enabled.</summary>
	public static readonly List<UICamera> list = new List<UICamera>();

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	/// <summary>True when this camera takes events for objects on that layer.</summary>
	public bool Accepts(int layer) { return (eventReceiverMask.value & (1 << layer)) != 0; }

	/// <summary>The enabled event camera that takes events for the object's layer and sits above it or in the same
	/// scene root (the first one taking that layer otherwise); null when none takes it.</summary>
	public static UICamera FindCameraFor(GameObject go)
	{
		if (go == null) return null;
		UICamera fallback = null;
		for (int i = 0; i < list.Count; ++i)
		{
			UICamera cam = list[i];
			if (cam == null || !cam.Accepts(go.layer)) continue;
			if (go.transform.root == cam.transform.root) return cam;
			if (fallback == null) fallback = cam;
		}
		return fallback;
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	/// <summary>The object whose sprite/colour shows the state (this object when not set).</summary>
	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	[NonSerialized] protected State mState = State.Normal;
	[NonSerialized] bool mDefaultColorSet;
	[NonSerialized] Color mDefaultColor;

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	/// <summary>The target widget's colour in the normal state (taken from the widget the first time it is asked).</summary>
	public Color defaultColor
	{
		get
		{
			if (!mDefaultColorSet)
			{
				UIWidget w = target != null ? target.GetComponent<UIWidget>() : null;
				mDefaultColor = w != null ? w.color : Color.white;
				mDefaultColorSet = true;
			}
			return mDefaultColor;
		}
		set
		{
			mDefaultColor = value;
			mDefaultColorSet = true;
		}
	}

	protected GameObject target
	{
		get
		{
			if (NGUITools.IsUnsetField(tweenTarget, this, "tweenTarget")) tweenTarget = gameObject;
			return tweenTarget;
		}
	}

	public virtual bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	/// <summary>Shows the state: the target widget takes the state's colour.</summary>
	public virtual void SetState(State state, bool instant)
	{
		Color c = defaultColor;
		mState = state;
		UIWidget w = target != null ? target.GetComponent<UIWidget>() : null;
		if (w == null) return;
		switch (state)
		{
			case State.Hover: w.color = hover; break;
			case State.Pressed: w.color = pressed; break;
			case State.Disabled: w.color = disabledColor; break;
			default: w.color = c; break;
		}
	}

	/// <summary>Answers the OnPress message: shows the pressed state while held (isEnabled is the button's own).</summary>
	protected void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		SetState(isPressed ? State.Pressed : State.Normal, false);
	}
}

public class UIButton : UIButtonColor
{
	/// <summary>The button being clicked while its onClick runs.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	public string normalSprite = "";
	public string hoverSprite = "";
	public string pressedSprite = "";
	public string disabledSprite = "";

	/// <summary>When set, the state's colour is not shown (only the sprites change).</summary>
	public bool dragHighlight = false;

	[NonSerialized] bool mIsEnabled = true;
	[NonSerialized] string mShownSprite;

	/// <summary>False while the button ignores clicks (greyed out); setting it shows the Disabled or Normal state.</summary>
	public override bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			mIsEnabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		ShowSprite();
	}

	/// <summary>The sprite name of the current state: its own if set, else the normal one, else none.</summary>
	public string stateSprite
	{
		get
		{
			string s = mState == State.Hover ? hoverSprite : mState == State.Pressed ? pressedSprite
				: mState == State.Disabled ? disabledSprite : normalSprite;
			return string.IsNullOrEmpty(s) ? normalSprite : s;
		}
	}

	void ShowSprite()
	{
		string s = stateSprite;
		mShownSprite = s;
		if (string.IsNullOrEmpty(s) || target == null) return;
		UISprite sp = target.GetComponent<UISprite>();
		if (sp != null) sp.spriteName = s;
	}

	void Awake()
	{
		if (string.IsNullOrEmpty(normalSprite) && target != null)
		{
			UISprite sp = target.GetComponent<UISprite>();
			if (sp != null) normalSprite = sp.spriteName;
		}
		mShownSprite = stateSprite;
	}

	// The sprite names are plain fields: a change made by the game shows on the next frame.
	void LateUpdate()
	{
		if (stateSprite != mShownSprite) ShowSprite();
	}

	/// <summary>True when the object holds a UIButton switched off with isEnabled = false: such an object takes no
	/// touches (its listeners hear no click or press).</summary>
	public static bool IsSwitchedOff(GameObject go)
	{
		if (go == null) return false;
		UIButton b = go.GetComponent<UIButton>();
		return b != null && !b.mIsEnabled;
	}

	/// <summary>Answers the OnClick message: runs onClick when the button is enabled.</summary>
	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try
		{
			EventDelegate.Execute(onClick);
		}
		finally
		{
			current = null;
		}
	}
}

/// <summary>A button that shows a sprite per state.</summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void FloatDelegate(GameObject go, float delta);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public delegate void ObjectDelegate(GameObject go, GameObject obj);
	public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

	public object parameter;

	public VoidDelegate onSubmit;
	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;
	public BoolDelegate onHover;
	public BoolDelegate onPress;
	public BoolDelegate onSelect;
	public FloatDelegate onScroll;
	public VoidDelegate onDragStart;
	public VectorDelegate onDrag;
	public VoidDelegate onDragOver;
	public VoidDelegate onDragOut;
	public VoidDelegate onDragEnd;
	public ObjectDelegate onDrop;
	public KeyCodeDelegate onKey;

	// A button switched off with isEnabled = false takes no touches at all, so its object's listener hears none.
	bool blocked { get { return UIButton.IsSwitchedOff(gameObject); } }

	void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
	void OnClick() { if (onClick != null && !blocked) onClick(gameObject); }
	void OnDoubleClick() { if (onDoubleClick != null && !blocked) onDoubleClick(gameObject); }
	void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
	void OnPress(bool isPressed) { if (onPress != null && !blocked) onPress(gameObject, isPressed); }
	void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
	void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
	void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnDragOver() { if (onDragOver != null) onDragOver(gameObject); }
	void OnDragOut() { if (onDragOut != null) onDragOut(gameObject); }
	void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }
	void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }
	void OnKey(KeyCode key) { if (onKey != null) onKey(gameObject, key); }

	/// <summary>The listener on the object, added when missing.</summary>
	public static UIEventListener Get(GameObject go)
	{
		return NGUITools.AddMissingComponent<UIEventListener>(go);
	}
}

public class UIInput : MonoBehaviour
{
	public enum InputType { Standard, AutoCorrect, Password }
	public enum Validation { None, Integer, Float, Alphanumeric, Username, Name }

	/// <summary>The input whose onChange/onSubmit is running.</summary>
	public static UIInput current;

	/// <summary>The label showing the text (or defaultText when empty).</summary>
	public UILabel label;
	public InputType inputType = InputType.Standard;
	public Validation validation = Validation.None;
	public int characterLimit = 0;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mValue = "";
	[NonSerialized] string mDefaultText;
	[NonSerialized] bool mDefaultTextSet;

	/// <summary>Text shown while the value is empty (the label's text when first asked).</summary>
	public string defaultText
	{
		get
		{
			if (!mDefaultTextSet)
			{
				mDefaultText = label != null && string.IsNullOrEmpty(mValue) ? label.text : "";
				mDefaultTextSet = true;
			}
			return mDefaultText;
		}
		set
		{
			mDefaultText = value ?? "";
			mDefaultTextSet = true;
			UpdateLabel();
		}
	}

	/// <summary>The typed text; a change is cut to the character limit, shown on the label and reported by onChange.</summary>
	public string value
	{
		get { return mValue; }
		set
		{
			string v = Validate(value ?? "");
			if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
			string dt = defaultText;
			if (v == mValue) return;
			mValue = v;
			UpdateLabel(dt);
			UIInput before = current;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = before;
			}
		}
	}

	public string text { get { return value; } set { this.value = value; } }

	public bool isSelected
	{
		get { return selection == this; }
		set { if (value) selection = this; else if (selection == this) selection = null; }
	}

	/// <summary>The input that has the keyboard focus.</summary>
	public static UIInput selection;

	string Validate(string v)
	{
		if (validation == Validation.None) return v;
		System.Text.StringBuilder sb = new System.Text.StringBuilder(v.Length);
		foreach (char ch in v)
		{
			bool ok;
			switch (validation)
			{
				case Validation.Integer: ok = char.IsDigit(ch) || (ch == '-' && sb.Length == 0); break;
				case Validation.Float: ok = char.IsDigit(ch) || ch == '.' || (ch == '-' && sb.Length == 0); break;
				case Validation.Alphanumeric: ok = char.IsLetterOrDigit(ch); break;
				case Validation.Username: ok = char.IsLetterOrDigit(ch) || ch == '_'; break;
				default: ok = char.IsLetter(ch) || ch == ' ' || ch == '\''; break;
			}
			if (ok) sb.Append(validation == Validation.Username ? char.ToLowerInvariant(ch) : ch);
		}
		return sb.ToString();
	}

	void UpdateLabel() { UpdateLabel(defaultText); }

	void UpdateLabel(string dt)
	{
		if (label == null) return;
		if (string.IsNullOrEmpty(mValue)) label.text = dt;
		else label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
	}

	/// <summary>Runs onSubmit (what the Return key does).</summary>
	public void Submit()
	{
		UIInput before = current;
		current = this;
		try
		{
			EventDelegate.Execute(onSubmit);
		}
		finally
		{
			current = before;
		}
	}

	public void RemoveFocus() { isSelected = false; }
}

public class UIProgressBar : MonoBehaviour
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

	/// <summary>The bar whose onChange is running.</summary>
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	public Transform thumb;
	public FillDirection fillDirection = FillDirection.LeftToRight;
	/// <summary>0 for a continuous bar, else how many positions the value snaps to.</summary>
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;

	/// <summary>0..1 (snapped to steps); a change is shown on the foreground and reported by onChange.</summary>
	public float value
	{
		get { return Snap(mValue); }
		set
		{
			float before = Snap(mValue);
			mValue = Math.Clamp(value, 0f, 1f);
			float after = Snap(mValue);
			if (before == after) return;
			ForceUpdate();
			UIProgressBar prev = current;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = prev;
			}
		}
	}

	public float alpha
	{
		get { return foregroundWidget != null ? foregroundWidget.alpha : 1f; }
		set
		{
			if (foregroundWidget != null) foregroundWidget.alpha = value;
			if (backgroundWidget != null) backgroundWidget.alpha = value;
		}
	}

	protected float Snap(float v)
	{
		if (numberOfSteps > 1) return (float)Math.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
		return v;
	}

	/// <summary>Shows the value: a filled sprite takes it as its fill amount.</summary>
	public virtual void ForceUpdate()
	{
		UISprite sp = foregroundWidget as UISprite;
		if (sp != null && sp.type == UISprite.Type.Filled) sp.fillAmount = value;
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
	[SerializeField] protected float mSize = 1f;

	/// <summary>Share of the content that is visible (0..1).</summary>
	public float barSize
	{
		get { return mSize; }
		set { mSize = Math.Clamp(value, 0f, 1f); }
	}
}
