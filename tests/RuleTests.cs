/*
 * Pins down the slot rules on hand-built grids and on a started session. GridMachine answers
 * symbol lookups from fixed arrays, so line and scatter matching run without spinning any reel.
 * The prize and reel tests instead start a full Session and read its state.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the rounds rest on: line and scatter matching, prizes at the current bet, reels.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// A machine whose visible symbols are given row by row, bottom row first.
	/// </summary>
	class GridMachine : SlotMachineBase
	{
		/// <summary>
		/// Indexed rows[slot][reelId], so slot 0 is the bottom row handed to Grid.
		/// </summary>
		public Symbol[][] rows;

		public override Symbol GetSymbol(int reelId, int slot, bool ignoreWinSymbols = false)
		{
			return rows[slot][reelId];
		}

		public override void OnScatterAppeared(int reelId, int slot) { }

		public override void OnWildAppeared(int reelId, int slot) { }

		public override IFeatureGameBase GetFeatureGame() { return null; }
	}

	static GridMachine Grid(Symbol[] bottom, Symbol[] middle, Symbol[] top)
	{
		var machine = new GameObject("Grid").AddComponent<GridMachine>();
		// Five null entries; every symbol comes from rows, not from these reels.
		machine.reels = new Reel[5];
		machine.rows = new[] { bottom, middle, top };
		return machine;
	}

	static readonly EOHSymbol A = EOHSymbol.a, E = EOHSymbol.eye, D = EOHSymbol.dog, K = EOHSymbol.key, F = EOHSymbol.flower, P = EOHSymbol.pyramid, H = EOHSymbol.horus;

	[Fact]
	public void LinesCountFromReelZeroWithTheWildStandingIn()
	{
		var machine = Grid(
			new Symbol[] { H, H, E, E, K },
			new Symbol[] { E, H, E, H, D },
			new Symbol[] { A, A, D, A, A });
		// The middle row reads E,H,E,H,D: each horus counts as an eye, giving four eyes before the
		// dog ends the run.
		Match middle = WinLine.GetMatchOnLine(0, machine, 10);
		Assert.Equal(4, middle.numSymbols);
		Assert.Same(E, middle.symbol);
		Assert.Null(WinLine.GetMatchOnLine(1, machine, 10));
		// The bottom row H,H,E,E,K starts with two horus standing in for the eyes after them,
		// again four.
		Match bottom = WinLine.GetMatchOnLine(2, machine, 10);
		Assert.Equal(4, bottom.numSymbols);
		Assert.Same(E, bottom.symbol);
		Assert.Null(WinLine.GetMatchOnLine(2, machine, 2));
	}

	[Fact]
	public void ScattersPayAnywhereButNotOnLines()
	{
		var machine = Grid(
			new Symbol[] { P, F, K, F, P },
			new Symbol[] { F, F, P, K, A },
			new Symbol[] { A, D, A, E, K });
		Assert.Null(WinLine.GetMatchOnLine(2, machine, 10));
		Match scatter = WinLine.GetMatchOnLine(10, machine, 10);
		Assert.Equal(3, scatter.numSymbols);
		// Pyramids sit at the bottom of reel 0, the middle of reel 2 and the bottom of reel 4;
		// each entry is that reel's slot, and -1 marks a reel with none.
		Assert.Equal(new[] { 0, -1, 1, -1, 0 }, scatter.line.scatterPositions);
		Assert.True(scatter.IsWinning(2, 1));
		Assert.False(scatter.IsWinning(1, 1));
		machine.rows[0][4] = K;
		// Only two pyramids remain, and that gives no scatter match.
		Assert.Null(WinLine.GetMatchOnLine(10, machine, 10));
	}

	[Fact]
	public void PrizesFollowTheBetPerLineAndScattersTheTotalBet()
	{
		using (var game = new Session())
		{
			game.Do("ChangeBet");
			Assert.Equal(15f, EOHSymbol.eye.GetCurrentPrize(2), 3);
			Assert.Equal(0.1f, EOHSymbol.a.GetCurrentPrize(0), 3);
			Assert.Equal(0.4f, Symbol.scatter.GetCurrentPrize(0), 3);
			Assert.Equal(0f, EOHSymbol.horus.GetCurrentPrize(2));
		}
	}

	[Fact]
	public void ReelSymbolsWrapAroundTheStrip()
	{
		using (var game = new Session())
		{
			Reel reel = game.machine.reels[1];
			var provider = game.machine.symbolProvider;
			reel.DebugSetOffset(0);
			Assert.Same(provider.SymbolOnReel(1, 0), reel.GetSymbolInSlot(0));
			// Higher slots step backwards along the 30-symbol strip, so at offset 0 slot 1 wraps
			// to index 29.
			Assert.Same(provider.SymbolOnReel(1, 29), reel.GetSymbolInSlot(1));
			Assert.Same(provider.SymbolOnReel(1, 28), reel.GetSymbolInSlot(2));
			reel.DebugSetOffset(31);
			// Offset 31 acts as 1, which moves slot 2 from index 28 to 27.
			Assert.Same(provider.SymbolOnReel(1, 27), reel.GetSymbolInSlot(2));
		}
	}
}
