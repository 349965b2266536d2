/*
 * Layout and reel-motion tuning values shared as compile-time constants. The demo view's
 * GetSymbolPosition turns symbolSize and the left and top paddings into symbol coordinates. The
 * other groups hold speeds and rates for spin-up, teasing, bounce and slow-down.
 */
using UnityEngine;

public static class Constants
{
	public const float symbolSize = 174;
    public const float symbolScreenLeftPadding = 53;
	public const float symbolInternalPadding = 12;
	public const float symbolScreenTopPadding = 100;

	/// <summary>
	/// Speeds are grouped by phase, and each rate sits beside the speed it changes.
	/// </summary>
	public const float reelStartSpeed = 0.028735632f;
	public const float reelMaxSpeed = 0.6896552f;
	public const float reelSpeedUpRate = 1.54f;

	public const float reelTeasingMaxSpeed = 0.86206895f;
	public const float reelTeasingSpeedUpRate = 1.05f;
	public const float reelTeasingSlowDownRate = 1.2f;
	public const float reelTeasingMinSpeed = 0.3448276f;

	public const float reelBounceDownSpeed = 0.14367816f;
	public const float reelMinimumBounceDownSpeed = 0.011494253f;
	public const float reelBounceDownSlowDownRate = 1.2f;

	public const float reelBounceUpSpeed = 0.06896552f;
	public const float reelBounceUpSlowDownRate = 1.1f;

	public const float reelStartSlowingSymbolCount = 10f;
	public const float reelSymbolSlidePassed = 0.40229884f;

	public const float winLimit = 10000;
}
