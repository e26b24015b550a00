using UnityEngine;
using System;
namespace AnimationOrTween
{
/// <summary>
/// Values serve as signs: Reverse is -1 and Forward is 1, with Toggle 0 meaning flip the current
/// direction.
/// </summary>
public enum Direction
{
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}
/// <summary>
/// Each value matches a Direction sign: -1 disables after reverse, 1 after forward.
/// </summary>
public enum DisableCondition
{
	/// <summary>
	/// Disable the target if after playing the tween it's still in its starting position.
	/// </summary>

	DisableAfterReverse = -1,

	/// <summary>
	/// Do not disable the target after playing the animation.
	/// </summary>

	DoNotDisable = 0,

	/// <summary>
	/// Disable the target if  the tween is playing in a forward direction.
	/// </summary>

	DisableAfterForward = 1,
}
public enum EnableCondition
{
	/// <summary>
	/// Do not enable the object under any circumstances.
	/// </summary>

	DoNothing = 0,

	/// <summary>
	/// Enable the object before the tween plays.
	/// </summary>

	EnableThenPlay = 1,

	/// <summary>
	/// Enable the object, but don't play the tween. You can handle the animation yourself.
	/// </summary>

	IgnoreDisabledState = 2,
}
/// <summary>
/// The specified type of received events.
/// </summary>

public enum Trigger
{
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
