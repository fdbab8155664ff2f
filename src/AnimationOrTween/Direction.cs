/*
 * Play directions whose sign gives the direction, with Toggle at 0.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the animation should play.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
