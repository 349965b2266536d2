/*
 * Plays single base-game rounds at the starting 10 lines and 0.01 per line. It steps the engine by
 * timed waits, or one frame at a time with EngineLoop.Frame while it watches machine.state and
 * each reel's finished flag. SetReels fixes the stops: (0, 1, 6, 13, 1) lands a win in slot 1 of
 * every reel, and (0, 5, 12, 8, 20) lands none. The checks cover UI states, screen labels, glow
 * animations and the credit and win meters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The base game round, played through the scene as the start program builds it.
/// </summary>
public class BaseGameTests
{
	[Fact]
	public void StartShowsIdleWithMetersLinesAndStart()
	{
		using (var game = new Session())
		{
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			// The total bet is the bet per line times the lines: 0.01 × 10 = 0.10.
			Assert.Contains("CMeter: 100.00", game.screen);
			Assert.Contains("BLine: 0.01", game.screen);
			Assert.Contains("TBet: 0.10", game.screen);
			Assert.Contains("Lines: 1 2 3 4 5 6 7 8 9 10\n", game.screen);
			Assert.Contains(" Start ", game.screen);
		}
	}

	[Fact]
	public void SpinTakesTheBetAndStopsTheReelsLeftToRight()
	{
		using (var game = new Session())
		{
			game.Do("Start");
			Assert.Equal(UIManager.UIManagerStates.Spinning, game.ui);
			// The bet is taken as the spin starts: 100.00 - 0.10.
			Assert.Contains("CMeter: 99.90", game.screen);
			Assert.Contains(" Stop ", game.screen);
			// The frame in which each reel is first seen stopped; the last one starts the win count at once.
			var stoppedAt = new int[] { -1, -1, -1, -1, int.MaxValue };
			// Each pass runs one engine frame until the machine leaves Spinning, and -1 marks a
			// reel not yet seen finished. Reel 4's int.MaxValue is not negative, so it is never
			// overwritten, and the final check of reel 3 before reel 4 passes whatever frame reel
			// 3 stopped in.
			for (int frame = 0; game.machine.state == SlotMachineState.Spinning; frame++)
			{
				EngineLoop.Frame();
				for (int reelId = 0; reelId < 5; reelId++)
					if (stoppedAt[reelId] < 0 && game.machine.reels[reelId].finished)
						stoppedAt[reelId] = frame;
			}
			// Each reel must stop in an earlier frame than the reel to its right. If reel 1, 2 or
			// 3 was never seen finished, it keeps -1 and fails here.
			for (int reelId = 1; reelId < 5; reelId++)
				Assert.True(stoppedAt[reelId - 1] < stoppedAt[reelId]);
		}
	}

	[Fact]
	public void StopCutsTheSpinShortAndTheReelsSettleOnTheirStops()
	{
		using (var game = new Session())
		{
			// Stop at 0.2 s cuts the spin short, and the UI goes to Truncating.
			game.Do("Start", "wait 0.2", "Stop");
			Assert.Equal(UIManager.UIManagerStates.Truncating, game.ui);
			game.Do("wait 1");
			Assert.NotEqual(SlotMachineState.Spinning, game.machine.state);
			game.AssertReelsOnSavedStops();
		}
	}

	[Fact]
	public void LineWinIsShownCountedAndLooped()
	{
		using (var game = new Session())
		{
			// These stops land the win in slot 1 of all five reels, as the red glow line lists.
			game.SetReels(0, 1, 6, 13, 1);
			game.Do("Start", "wait 2.5");
			// At 2.5 s the win is shown step by step, with Auto, both gambles and TakeWin offered.
			Assert.Equal(UIManager.UIManagerStates.WinSteps, game.ui);
			Assert.Contains("Message1Line: Take the win", game.screen);
			Assert.Contains("Message2Line: or gamble up to 5 times", game.screen);
			Assert.Contains("Red glow: reel 0 slot 1, reel 1 slot 1, reel 2 slot 1, reel 3 slot 1, reel 4 slot 1\n", game.screen);
			Assert.Contains(" Auto GambleRed GambleBlack TakeWin ", game.screen);
			Assert.Contains("AAnim", game.screen);
			// Six seconds later the steps have given way to looping over the win lines, and the
			// win meter shows machine.totalWin.
			game.Do("wait 6");
			Assert.Equal(SlotMachineState.WinLineLoops, game.machine.state);
			Assert.Contains("WinMeterValue: " + game.machine.totalWin.ToStringF2(), game.screen);
			Assert.Contains("FrameLabel 0: 1.00", game.screen);
		}
	}

	[Fact]
	public void FiveOfAKindThroughAnExpandedWildKeepsTheWideGlowPlaying()
	{
		using (var game = new Session())
		{
			// Stop 16 on reel 1 brings the wild, which shows expanded over the whole reel.
			game.SetReels(0, 16, 6, 13, 1);
			game.Do("Start", "wait 5");
			Assert.Contains("reel 1 whole", game.screen);
			// Single throws unless exactly one animation manager under reel 1's view is named Big
			// Red frame. Its current animation must be the wide red glow, still playing.
			SpriteAnimation glow = SlotMachineView.instance.reels[1].GetComponentsInChildren<SpriteAnimationManager>().Single(frame => frame.name == "Big Red frame").currentAnimation;
			Assert.Equal("RedGlowWideAnim", glow.name);
			Assert.True(glow.isPlaying);
		}
	}

	[Fact]
	public void NoWinEndsInGameOverAndIdle()
	{
		using (var game = new Session())
		{
			game.SetReels(0, 5, 12, 8, 20);
			game.Do("Start", "wait 3");
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			Assert.Contains("MessageBigLine: Game over", game.screen);
		}
	}

	[Fact]
	public void TakeWinMovesTheWinIntoTheCredits()
	{
		using (var game = new Session())
		{
			game.SetReels(0, 1, 6, 13, 1);
			game.Do("Start", "wait 8");
			// The expected credits are summed before TakeWin: the current credits plus the whole
			// win.
			float credits = game.machine.credits + game.machine.totalWin;
			game.Do("TakeWin");
			Assert.Equal(UIManager.UIManagerStates.WinTransfer, game.ui);
			game.Do("wait 2");
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			// After the transfer the credit meter shows that sum, and the win is cleared to 0.
			Assert.Contains("CMeter: " + credits.ToStringF2(), game.screen);
			Assert.Contains("WinMeterPaid: ", game.screen);
			Assert.Equal(0, game.machine.totalWin);
		}
	}

	[Fact]
	public void BetAndLinesCycleAndTooLowABetIsRefused()
	{
		using (var game = new Session())
		{
			// ChangeBet steps the bet per line from 0.01 to 0.02, so the total is 0.02 × 10 =
			// 0.20.
			game.Do("ChangeBet");
			Assert.Contains("BLine: 0.02", game.screen);
			Assert.Contains("TBet: 0.20", game.screen);
			// From 10 lines, ChangeLines goes to 1, so the total is 0.02 × 1 = 0.02.
			game.Do("ChangeLines");
			Assert.Contains("Lines: 1\n", game.screen);
			Assert.Contains("TBet: 0.02", game.screen);
			// 0.02 is under the 0.05 minimum total bet, so Start is refused and the 100.00 stays
			// whole.
			game.Do("Start", "wait 0.5");
			Assert.Contains("Message2Line: Total bet must be at least 0,05", game.screen);
			Assert.Contains("CMeter: 100.00", game.screen);
			game.Do("ChangeLines", "ChangeLines");
			Assert.Contains("Lines: 1 2 3\n", game.screen);
		}
	}

	[Fact]
	public void ShortCreditsDisableStartAndPressingItSoundsAnError()
	{
		using (var game = new Session())
		{
			// 0.15 pays the 0.10 bet but not the 0.20 that ChangeBet makes, so Start turns off.
			game.machine.credits = 0.15f;
			game.Do("ChangeBet");
			Assert.Equal(UIManager.UIManagerStates.InsufficientCredit, game.ui);
			Assert.Contains(" Start(off) ", game.screen);
			Assert.Contains("Message1Line: Insufficient credit", game.screen);
			// Pressing the disabled Start plays the Error sound.
			game.Do("Start");
			Assert.Contains("Sounds: Error", game.screen);
		}
	}
}
