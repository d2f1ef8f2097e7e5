using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Ways a tween can be started; the True and False variants fire only on that state of the
	/// event.
	/// </summary>
	public enum Trigger
	{
		OnClick,//default mode of activation when clicked
		OnHover,//used when hovered
		OnPress, //used when pressed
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

	/// <summary>
	/// The values are signed so they can act as a play direction multiplier.
	/// </summary>
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }
	public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1, }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }
}
