using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Condition for disabling animation once it's played in reverse.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches Direction, so it can be checked against the play direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
