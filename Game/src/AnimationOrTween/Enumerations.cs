namespace AnimationOrTween
{
	/// <summary>
	/// Which direction to play the animation in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Signed values let the direction multiply a step: -1 runs backward, 1 forward, 0 toggles.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// How to enable objects.
	/// IgnoreDisabledState = 2 will not set it to "DoNothing" for every fade as you would expect
	/// because of backward compatibility (so now there is no difference if you select DoNothing on some button's tween to tween other's tween)
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// IgnoreDisabledState keeps value 2 and does not act as DoNothing, so existing saved
		/// settings behave as before.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// What to do after the animation finishes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction, so the disable rule fires when the finished direction equals this
		/// value.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Events that can trigger animations.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// No explicit values, so inserting a member shifts every later number in serialized
		/// settings; append only.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
