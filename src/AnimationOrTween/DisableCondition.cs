/*
 * Disable rules whose -1 and 1 mirror Direction's Reverse and Forward.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// What to do when the object gets disabled.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
