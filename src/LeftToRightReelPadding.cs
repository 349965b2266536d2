/// <summary>
/// Each reel travels 5 symbols more than the one to its left, so the reels stop left to right.
/// </summary>
public class LeftToRightReelPadding : ReelPadding
{
	public override int GetPadding(Reel reel)
	{
		return 20 + 5 * reel.reelId;
	}
}
