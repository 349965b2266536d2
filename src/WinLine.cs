/// <summary>
/// A payline (ids 0 to 9) or the scatter "line" (ids 10 and up). The indexer gives the slot on a
/// reel; slot 0 is the bottom row, 2 the top.
/// </summary>
public class WinLine
{
	static readonly int[][] paylines = {
		new int[] { 1, 1, 1, 1, 1 },
		new int[] { 2, 2, 2, 2, 2 },
		new int[] { 0, 0, 0, 0, 0 },
		new int[] { 2, 1, 0, 1, 2 },
		new int[] { 0, 1, 2, 1, 0 },
		new int[] { 2, 2, 1, 0, 0 },
		new int[] { 0, 0, 1, 2, 2 },
		new int[] { 1, 2, 2, 2, 1 },
		new int[] { 1, 0, 0, 0, 1 },
		new int[] { 1, 2, 1, 0, 1 },
	};

	public readonly int lineId;

	/// <summary>
	/// Slot of a scatter on each reel, -1 where there is none.
	/// </summary>
	public readonly int[] scatterPositions;

	WinLine(int lineId, int[] scatterPositions)
	{
		this.lineId = lineId;
		this.scatterPositions = scatterPositions;
	}

	public int this[int reelId]
	{
		get { return lineId < 10 ? paylines[lineId][reelId] : scatterPositions[reelId]; }
	}

	/// <summary>
	/// A payline wins with 3 or more equal symbols from reel 0, the wild standing in; the scatter
	/// wins with 3 or more anywhere. Paylines from id lines up are not played. Null for no win.
	/// </summary>
	public static Match GetMatchOnLine(int lineId, SlotMachineBase slotMachine, int lines)
	{
		int reelCount = slotMachine.reels.Length;
		if (lineId >= 10)
		{
			var positions = new int[reelCount];
			int scatters = 0;
			for (int reelId = 0; reelId < reelCount; reelId++)
			{
				positions[reelId] = -1;
				for (int slot = 0; slot < 3 && positions[reelId] < 0; slot++)
					if (slotMachine.GetSymbol(reelId, slot).isScatter)
						positions[reelId] = slot;
				if (positions[reelId] >= 0)
					scatters++;
			}
			return scatters >= 3 ? new Match(scatters, Symbol.scatter, new WinLine(lineId, positions)) : null;
		}

		if (lineId >= lines)
			return null;

		var line = new WinLine(lineId, null);
		Symbol symbol = null;
		int count = 0;
		for (; count < reelCount; count++)
		{
			Symbol current = slotMachine.GetSymbol(count, line[count]);
			if (current.isScatter)
				break;
			if (symbol == null || (symbol.isWild && !current.isWild))
				symbol = current;
			else if (current != symbol && !current.isWild)
				break;
		}
		if (count < 3 || symbol.isWild)
			return null;
		return new Match(count, symbol, line);
	}
}
