// Replacement for NGUI (not NGUI's code): tweens on the engine's frame clock, UIPlayTween and UISpriteAnimation.
// A tween runs while its component is enabled: each Update moves its factor by the frame time / duration (after the
// delay), samples its value, and a "Once" tween that reaches its end disables itself and runs onFinished.
using System;
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	/// <summary>The tween whose onFinished is running.</summary>
	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	/// <summary>Shape of the motion over 0..1; linear when unset or empty.</summary>
	public AnimationCurve animationCurve;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	/// <summary>UIPlayTween plays only the tweens of its group.</summary>
	public int tweenGroup = 0;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[NonSerialized] bool mStarted;
	[NonSerialized] float mDelayLeft;
	[NonSerialized] float mSign = 1f;
	[NonSerialized] float mFactor;

	/// <summary>Factor change per second, signed by the direction.</summary>
	public float amountPerDelta
	{
		get { return (duration > 0f ? 1f / duration : 1000f) * mSign; }
	}

	/// <summary>Where the tween is, 0 (from) .. 1 (to).</summary>
	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Math.Clamp(value, 0f, 1f); }
	}

	public Direction direction
	{
		get { return mSign < 0f ? Direction.Reverse : Direction.Forward; }
	}

	protected virtual void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += amountPerDelta * dt;

		if (style == Style.Loop && duration > 0f)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= (float)Math.Floor(mFactor);
		}
		else if (style == Style.PingPong && duration > 0f)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - (float)Math.Floor(mFactor));
				mSign = -mSign;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= (float)Math.Floor(mFactor);
				mSign = -mSign;
			}
		}

		if ((style == Style.Once || duration <= 0f) && (duration <= 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = mSign > 0f ? 1f : 0f;
			Sample(mFactor, true);
			enabled = false;
			Finished();
			return;
		}
		Sample(mFactor, false);
	}

	void Finished()
	{
		UITweener before = current;
		current = this;
		try
		{
			EventDelegate.Execute(onFinished);
		}
		finally
		{
			current = before;
		}
	}

	/// <summary>Applies the value at that factor (eased by the method, shaped by the curve).</summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Math.Clamp(factor, 0f, 1f);
		switch (method)
		{
			case Method.EaseIn: val = val * val; break;
			case Method.EaseOut: val = 1f - (1f - val) * (1f - val); break;
			case Method.EaseInOut: val = val < 0.5f ? 2f * val * val : 1f - 2f * (1f - val) * (1f - val); break;
			case Method.BounceIn: val = 1f - Bounce(1f - val); break;
			case Method.BounceOut: val = Bounce(val); break;
		}
		if (animationCurve != null && animationCurve.length > 0) val = animationCurve.Evaluate(val);
		OnUpdate(val, isFinished);
	}

	static float Bounce(float t)
	{
		// three decaying arcs that end on 1
		if (t < 0.5f) return 4f * t * t;
		if (t < 0.85f) { float u = (t - 0.675f) / 0.175f; return 1f - 0.12f * (1f - u * u); }
		float v = (t - 0.925f) / 0.075f;
		return 1f - 0.03f * (1f - v * v);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Plays toward "to" (forward) or back toward "from".</summary>
	public void Play(bool forward)
	{
		mSign = forward ? 1f : -1f;
		enabled = true;
	}

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Plays the other way from where it is.</summary>
	public void Toggle()
	{
		mSign = mFactor > 0f ? -1f : 1f;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction (the delay runs again), value shown.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mSign < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	internal void SetDirection(bool forward) { mSign = forward ? 1f : -1f; }

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }
	public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); }
	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
	public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }
	public void RemoveOnFinished(EventDelegate del) { EventDelegate.Remove(onFinished, del); }

	/// <summary>The tween of that type on the object (added when missing), restarted forward, Once, over that duration.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = NGUITools.AddMissingComponent<T>(go);
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mSign = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.delay = 0f;
		comp.animationCurve = null;
		comp.enabled = true;
		return comp;
	}

	/// <summary>A tween begun with no duration takes its end value at once and stops.</summary>
	protected void SnapIfInstant()
	{
		if (duration <= 0f)
		{
			Sample(1f, true);
			enabled = false;
		}
	}

	public abstract void SetStartToCurrentValue();
	public abstract void SetEndToCurrentValue();
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace = false;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set
		{
			if (worldSpace) transform.position = value;
			else transform.localPosition = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		comp.SnapIfInstant();
		return comp;
	}

	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	/// <summary>Repositions the UITable above after each step.</summary>
	public bool updateTable = false;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from * (1f - factor) + to * factor;
		if (updateTable)
		{
			UITable table = NGUITools.FindInParents<UITable>(gameObject);
			if (table != null) table.Reposition();
		}
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		comp.SnapIfInstant();
		return comp;
	}

	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	[NonSerialized] UIRect mRect;

	UIRect rect
	{
		get
		{
			if (mRect == null)
			{
				mRect = GetComponent<UIRect>();
				if (mRect == null) mRect = GetComponentInChildren<UIRect>();
			}
			return mRect;
		}
	}

	/// <summary>Alpha of the widget or panel on this object (or the first one below it).</summary>
	public float value
	{
		get { return rect != null ? rect.alpha : 1f; }
		set { if (rect != null) rect.alpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.SnapIfInstant();
		return comp;
	}

	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}

public class TweenRotation : UITweener
{
	/// <summary>Euler angles.</summary>
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Quaternion.Euler(from * (1f - factor) + to * factor);
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = comp.value.eulerAngles;
		comp.to = rot.eulerAngles;
		comp.SnapIfInstant();
		return comp;
	}

	public override void SetStartToCurrentValue() { from = value.eulerAngles; }
	public override void SetEndToCurrentValue() { to = value.eulerAngles; }
}

/// <summary>Plays the tweens of a group on its target (and the target's children when asked) and runs onFinished once
/// they have all finished. Answers the OnClick / OnPress / OnActivate messages by its trigger.</summary>
public class UIPlayTween : MonoBehaviour
{
	/// <summary>The UIPlayTween whose onFinished is running.</summary>
	public static UIPlayTween current;

	/// <summary>Object holding the tweens (this object when not set).</summary>
	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public bool resetOnPlay = false;
	public bool resetIfDisabled = false;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public bool includeChildren = false;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[NonSerialized] int mRun;
	[NonSerialized] int mActive;

	GameObject target
	{
		get
		{
			if (NGUITools.IsUnsetField(tweenTarget, this, "tweenTarget")) tweenTarget = gameObject;
			return tweenTarget;
		}
	}

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick && !UIButton.IsSwitchedOff(gameObject)) Play(true);
	}

	void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) Play(true);
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (trigger == Trigger.OnPress || (trigger == Trigger.OnPressTrue && isPressed) || (trigger == Trigger.OnPressFalse && !isPressed))
			Play(trigger != Trigger.OnPress || isPressed);
	}

	void OnActivate(bool isActive)
	{
		if (!enabled) return;
		if (trigger == Trigger.OnActivate || (trigger == Trigger.OnActivateTrue && isActive) || (trigger == Trigger.OnActivateFalse && !isActive))
			Play(trigger != Trigger.OnActivate || isActive);
	}

	/// <summary>Plays the group's tweens forward (or reversed) along playDirection. Tweens on inactive objects are
	/// played only with EnableThenPlay (which activates them). When no tween plays, onFinished runs at once.</summary>
	public void Play(bool forward)
	{
		int run = ++mRun;
		mActive = 0;
		Direction dir = forward ? playDirection : (Direction)(-(int)playDirection);
		GameObject go = target;

		if (go != null && !go.activeInHierarchy && ifDisabledOnPlay == EnableCondition.EnableThenPlay)
			NGUITools.SetActive(go, true);

		if (go != null && go.activeInHierarchy)
		{
			UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
			List<UITweener> chosen = new List<UITweener>();
			foreach (UITweener tw in tweens)
			{
				if (tw == null || tw.tweenGroup != tweenGroup) continue;
				if (!tw.gameObject.activeInHierarchy)
				{
					if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) continue;
					NGUITools.SetActive(tw.gameObject, true);
					if (!tw.gameObject.activeInHierarchy) continue;
				}
				chosen.Add(tw);
			}
			mActive = chosen.Count;
			foreach (UITweener tw in chosen)
			{
				EventDelegate.Add(tw.onFinished, new EventDelegate(() => OnTweenFinished(run, dir)), true);
				bool wasEnabled = tw.enabled;
				if (dir == Direction.Toggle)
				{
					if (resetOnPlay || (resetIfDisabled && !wasEnabled)) tw.ResetToBeginning();
					tw.Toggle();
				}
				else
				{
					tw.SetDirection(dir == Direction.Forward);
					if (resetOnPlay || (resetIfDisabled && !wasEnabled)) tw.ResetToBeginning();
					tw.Play(dir == Direction.Forward);
				}
			}
		}

		if (mActive == 0) Finish(dir);
	}

	void OnTweenFinished(int run, Direction dir)
	{
		if (run != mRun || mActive <= 0) return;
		if (--mActive == 0) Finish(dir);
	}

	void Finish(Direction dir)
	{
		if (disableWhenFinished != DisableCondition.DoNotDisable && (int)dir == (int)disableWhenFinished)
			NGUITools.SetActive(target, false);
		UIPlayTween before = current;
		current = this;
		try
		{
			EventDelegate.Execute(onFinished);
		}
		finally
		{
			current = before;
		}
	}
}

/// <summary>Shows the atlas sprites whose names start with namePrefix one after the other on the UISprite of this
/// object, framesPerSecond of them a second; stops after the last unless it loops.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;
	/// <summary>Each frame takes its sprite's native size.</summary>
	public bool Snap = true;
	public bool ignoreTimeScale = true;

	[NonSerialized] protected UISprite mSprite;
	[NonSerialized] protected float mDelta;
	[NonSerialized] protected int mIndex;
	[NonSerialized] protected bool mActive = true;
	[NonSerialized] protected List<string> mSpriteNames = new List<string>();

	public bool isPlaying { get { return mActive; } }
	public int frames { get { return mSpriteNames.Count; } }

	protected virtual void Start() { RebuildSpriteList(); }

	protected virtual void Update()
	{
		if (!mActive) return;
		if (mSpriteNames.Count == 0)
		{
			// nothing to show: a single pass is over at once
			if (!loop) mActive = false;
			return;
		}
		if (framesPerSecond <= 0) return;
		mDelta += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count)
			{
				mIndex = 0;
				mActive = loop;
			}
			if (mActive) ShowFrame();
		}
	}

	void ShowFrame()
	{
		if (mSprite == null || mIndex >= mSpriteNames.Count) return;
		mSprite.spriteName = mSpriteNames[mIndex];
		if (Snap) mSprite.MakePixelPerfect();
	}

	/// <summary>Reads the frame list again from the sprite's atlas.</summary>
	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite != null && mSprite.atlas != null) mSpriteNames.AddRange(mSprite.atlas.GetListOfSprites(namePrefix));
		if (mIndex >= mSpriteNames.Count) mIndex = 0;
	}

	public void Play() { mActive = true; }
	public void Pause() { mActive = false; }

	/// <summary>Back to the first frame, playing.</summary>
	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		if (mSprite == null) RebuildSpriteList();
		ShowFrame();
	}
}
