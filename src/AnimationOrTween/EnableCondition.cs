/*
 * Whether to enable a disabled object before playing, or ignore its state.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Condition that must be met to perform an action.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
