using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Whether a disabled object will be enabled before playing the tween.
	/// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// Zero is the default, so a new field leaves disabled objects alone.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
