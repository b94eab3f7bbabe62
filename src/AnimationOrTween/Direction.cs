using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Direction to play or stop the tween in.
	/// </summary>
	
	public enum Direction
	{
		/// <summary>
		/// The values are signed so they can act as a direction multiplier.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
