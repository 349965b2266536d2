using UnityEngine;

/// <summary>
/// View of the slot machine.
/// </summary>
public abstract class SlotMachineViewBase : ParallelMonoBehaviour
{
    /// <summary>
    /// Gets the animation name for a symbol of a given reelId and position
    /// </summary>
    /// <returns>The animation name.</returns>
    /// <param name="reelId">Reel identifier.</param>
    /// <param name="slot">Slot.</param>
	public abstract string GetAnimationName(int reelId, int slot);

    /// <summary>
    /// Gets the absolute position of a symbol given its reel id and slot position in the reel.
    /// </summary>
    /// <returns>The symbol position.</returns>
    /// <param name="reelId">Reel identifier.</param>
    /// <param name="symbolSlot">Symbol slot.</param>
    /// <param name="offset">Offset.</param>
    public abstract Vector3 GetSymbolPosition(
        int reelId,
        int symbolSlot,
        float offset);

    /// <summary>
    /// The viewable reels in the slot machine
    /// </summary>
    /// <value>The reels.</value>
	public ReelView[] reels { get; protected set; }

    /// <summary>
    /// Indicates if symbol refresh is disabled
    /// </summary>
    /// <value><c>true</c> if automatic symbol refresh disabled; otherwise, <c>false</c>.</value>
	public bool automaticSymbolRefreshDisabled { get; set; }

	/// <summary>
	/// The game model that the view reads symbols and winning state from.
	/// </summary>
	public SlotMachineBase model { get; protected set; }


	/// <summary>
	/// Returns the sorting layer name to use for symbols, or null to keep the default.
	/// </summary>
	public abstract string OverrideSymbolLayer();
}
