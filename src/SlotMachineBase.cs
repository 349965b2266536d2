using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What views and rules read of a slot machine: its reels, the symbols that count while a win is
/// shown, and the matches of the last game.
/// </summary>
public abstract class SlotMachineBase : MonoBehaviour
{
	public SlotMachineViewBase view;
	public SlotMachineState state;
	public Reel[] reels;

	/// <summary>
	/// The visible symbols as they count for wins, [reel, slot]; read instead of the reels while
	/// winSequenceInProgress.
	/// </summary>
	public Symbol[,] winSymbols;
	public bool winSequenceInProgress;

	public readonly List<Match> matches = new List<Match>();

	public void ClearMatches()
	{
		matches.Clear();
	}

	public float GetGlobalPrize()
	{
		float prize = 0;
		foreach (Match match in matches)
			prize += match.GetPrize();
		return prize;
	}

	public bool GlobalIsWinning(int reelId, int slot)
	{
		foreach (Match match in matches)
			if (match.IsWinning(reelId, slot))
				return true;
		return false;
	}

	public bool GlobalIsRed(int reelId, int slot)
	{
		foreach (Match match in matches)
			if (match.IsRed(reelId, slot))
				return true;
		return false;
	}

	public abstract Symbol GetSymbol(int reelId, int slot, bool ignoreWinSymbols = false);

	public abstract void OnScatterAppeared(int reelId, int slot);

	public abstract void OnWildAppeared(int reelId, int slot);

	public abstract IFeatureGameBase GetFeatureGame();
}
