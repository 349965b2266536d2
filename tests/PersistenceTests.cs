/*
 * Each test plays into some state, then Restart saves PlayerPrefs and builds a second Session over
 * the same prefsPath and checks what that session shows. The new session is expected to resume the
 * saved state, meters and reels, and to replay an interrupted spin without a second bet. When a
 * saved key is gone, it falls back to a new game at 100.00. The win limit cap, running out of
 * credits and debug reel clicks are covered too.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Save and restore across a restart in the same folder, the win limit, running out of credits
/// and debug mode.
/// </summary>
public class PersistenceTests
{
	static Session Restart(Session game)
	{
		// Saving first writes out what the old session stored before the new session reads the
		// same folder.
		PlayerPrefs.Save();
		return new Session(2, game.prefsPath);
	}

	[Fact]
	public void ARestartRestoresCreditsBetReelsAndAnUntakenWin()
	{
		using (var game = new Session())
		{
			// ChangeBet raises the bet per line to 0.02, so the bet is 0.20 and the same stops win
			// 2 × 1.05.
			game.Do("ChangeBet");
			game.SetReels(0, 1, 6, 13, 1);
			game.Do("Start", "wait 8");
			var restored = Restart(game);
			restored.Do("wait 2");
			// 100.00 - 0.20 = 99.80 and the 2.10 win come through the restart, together with the
			// gamble offer and the row of A's.
			Assert.Contains("CMeter: 99.80", restored.screen);
			Assert.Contains("BLine: 0.02", restored.screen);
			Assert.Contains("WinMeterValue: 2.10", restored.screen);
			Assert.Equal(UIManager.UIManagerStates.WinSteps, restored.ui);
			Assert.Contains(" GambleRed GambleBlack TakeWin ", restored.screen);
			Assert.Contains("  A            A            A            A            A\n", restored.screen);
		}
	}

	[Fact]
	public void ARunningGambleAndARunningFeatureReopen()
	{
		using (var game = GambleTests.WinAndGamble())
		{
			// The gamble reopens in round 1 with the 1.05 still at stake.
			var restored = Restart(game);
			restored.Do("wait 2");
			Assert.Equal(UIManager.UIManagerStates.GambleWaiting, restored.ui);
			Assert.Contains("Message1Line: Gamble 1 of 5", restored.screen);
			Assert.Contains("WinMeterValue: 1.05", restored.screen);

			// A separate session plays the first free game; restarting from it restores stage 1
			// and one free game played.
			var feature = new Session(3);
			feature.SetReels(7, 8, 9, 2, 0);
			feature.Do("Start", "wait 4", "click 500 -50", "wait 1", "Start", "wait 20");
			restored = Restart(feature);
			Assert.Equal(UIManager.UIManagerStates.FeatureWinSteps, restored.ui);
			Assert.Contains("Scenery feature", restored.screen);
			Assert.Contains("Feature stages: Key          Key          Scarab", restored.screen);
			Assert.Equal(1, restored.machine.featureGame.freeGamesPlayed);
			restored.Do("wait 2");
			Assert.Contains("WinMeterValue: " + restored.machine.totalWin.ToStringF2(), restored.screen);
			// This session is not covered by the using block, so it is disposed here.
			feature.Dispose();
		}
	}

	[Fact]
	public void FreeGamesComeBackFromTheirBeginAndEndBanners()
	{
		using (var game = new Session())
		{
			game.SetReels(7, 8, 9, 2, 0);
			game.Do("Start", "wait 4");
			Assert.Contains("feature begin banner", game.screen);
			var restored = Restart(game);
			// A restart at the begin banner resumes at FeatureStart in feature scenery.
			Assert.Equal(UIManager.UIManagerStates.FeatureStart, restored.ui);
			Assert.Contains("Scenery feature", restored.screen);
			// With 9 played, the next free game is the tenth and last, which brings the end
			// banner.
			restored.machine.featureGame.freeGamesPlayed = 9;
			restored.Do("Start", "wait 20");
			Assert.Contains("feature end banner", restored.screen);
			// The end banner itself is restored, and a click on it exits the feature.
			var ended = Restart(restored);
			Assert.Contains("feature end banner", ended.screen);
			ended.Do("click 500 -50", "wait 1");
			Assert.Equal(UIManager.UIManagerStates.FeatureExit, ended.ui);
			Assert.Contains("Scenery normal", ended.screen);
		}
	}

	[Fact]
	public void AutoplayComesBackAndARestoredAutoSpinIsReplayedOnceUnpaid()
	{
		using (var game = new Session())
		{
			// 0.15 pays one 0.10 bet.
			game.machine.credits = 0.15f;
			game.Do("Auto");
			var restored = Restart(game);
			Assert.Equal(UIManager.UIManagerStates.SetAutoPlay, restored.ui);
			Assert.Contains("AutoPlayCounter: 10", restored.screen);
			restored.Do("Start", "wait 0.3");
			// Restarting in the middle of the first autoplay spin resumes it with the counter at 9
			// and the credits at 0.15 - 0.10 = 0.05, so the replay is not paid again.
			var replayed = Restart(restored);
			Assert.Equal(UIManager.UIManagerStates.AutoplaySpinning, replayed.ui);
			Assert.Contains("AutoPlayCounter: 9", replayed.screen);
			Assert.Contains("CMeter: 0.05", replayed.screen);
			replayed.Do("wait 4");
			replayed.AssertReelsOnSavedStops();
		}
	}

	[Fact]
	public void AFinishedGambleComesBackAsTheWinToTake()
	{
		using (var game = GambleTests.WinAndGamble())
		{
			// Five right guesses make 1.05 × 32 = 33.60, and the restart falls during its
			// transfer.
			for (int round = 1; round <= 5; round++)
				game.Do(GambleTests.NextIsRed(game) ? "key R" : "key B", "wait 2");
			game.Do("wait 1");
			Assert.Equal(UIManager.UIManagerStates.WinTransfer, game.ui);
			var restored = Restart(game);
			restored.Do("wait 2");
			// The restore offers the 33.60 as a plain win to take, with no gamble in progress.
			Assert.False(Gamble.instance.gambleInProgress);
			Assert.Equal(UIManager.UIManagerStates.WinSteps, restored.ui);
			Assert.Contains("WinMeterValue: 33.60", restored.screen);
		}
	}

	[Fact]
	public void ASpinStoppedByARestartSpinsAgainWithoutASecondBet()
	{
		using (var game = new Session())
		{
			// A restart 0.3 s into a spin spins again with the credits still at 99.90, one bet
			// only.
			game.Do("Start", "wait 0.3");
			var restored = Restart(game);
			Assert.Equal(UIManager.UIManagerStates.Spinning, restored.ui);
			Assert.Contains("CMeter: 99.90", restored.screen);
			restored.Do("wait 4");
			restored.AssertReelsOnSavedStops();
		}
	}

	[Fact]
	public void TheRestoreIsRefusedWithoutItsKeys()
	{
		// Each key is removed in turn. Without either, the restore falls back to a new game: 0.01
		// per line and 100.00 credits.
		foreach (string key in new[] { "hX", "em" })
		{
			using (var game = new Session())
			{
				// ChangeBet saves a bet per line of 0.02, which the refused restore must not bring
				// back.
				game.Do("ChangeBet", "Start", "wait 4");
				Assert.Equal(0.02f, game.machine.betPerLine);
				PlayerPrefs.DeleteKey(key);
				var restored = Restart(game);
				Assert.Equal(0.01f, restored.machine.betPerLine);
				Assert.Contains("CMeter: 100.00", restored.screen);
			}
		}
	}

	[Fact]
	public void AWinReachingTheLimitIsCappedAndATouchTakesItAfterARestart()
	{
		using (var game = new Session())
		{
			game.SetReels(0, 1, 6, 13, 1);
			game.Do("Start");
			// Raised during the spin, so the 1.05 win lifts it to 10000.05; it is capped at
			// Constants.winLimit, which the prize label shows as 10000.
			game.machine.totalWin = 9999;
			game.Do("wait 8");
			Assert.Equal(Constants.winLimit, game.machine.totalWin);
			Assert.Equal(UIManager.UIManagerStates.WinLimit, game.ui);
			Assert.Contains("MessageBigLine: Maximum win reached!", game.screen);
			Assert.Contains("WinLimitPrize: 10000.00", game.screen);
			Assert.Contains("FrameLabel 0: Win limit", game.screen);
			// A capped win is offered no gamble.
			Assert.DoesNotContain(" GambleRed ", game.screen);
			var restored = Restart(game);
			Assert.Equal(UIManager.UIManagerStates.WinLimit, restored.ui);
			Assert.Contains("MessageBigLine: Maximum win reached!", restored.screen);
			Assert.Contains("win limit banner", restored.screen);
			restored.Do("click 500 -50", "wait 3");
			// The click after the restart pays 99.90 + 10000.
			Assert.Equal(99.9f + 10000, restored.machine.credits, 2);
			Assert.DoesNotContain("win limit banner", restored.screen);
		}
	}

	[Fact]
	public void OutOfCreditsATouchStartsANewGame()
	{
		using (var game = new Session())
		{
			// 0.10 pays exactly one bet, and the no-win game leaves 0.00.
			game.machine.credits = 0.10f;
			game.SetReels(0, 5, 12, 8, 20);
			game.Do("Start", "wait 3");
			Assert.Contains("Message1Line: Not enough credits", game.screen);
			game.Do("wait 3");
			Assert.Contains("MessageBigLine: Touch to continue", game.screen);
			// The touch that continues, here on Start, does nothing else.
			game.Do("Start");
			Assert.Contains("CMeter: 100.00", game.screen);
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
		}
	}

	[Fact]
	public void DebugModeMovesReelsByClicksAndTheSpinLandsThere()
	{
		using (var game = new Session())
		{
			// The DebugOff button switches debug mode on and then reads DebugOn; pressing DebugOn
			// at the end switches it off.
			game.Do("DebugOff");
			Assert.True(game.machine.debugMode);
			Assert.Contains(" DebugOn", game.screen);
			game.SetReels(0, 5, 12, 8, 20);
			Symbol oldMiddle = game.machine.reels[0].GetSymbolInSlot(1);
			// A click at (140, -200) lands on reel 0 and moves it by one, so the old slot 1 symbol
			// is now in slot 2.
			game.Do("click 140 -200");
			Assert.Same(oldMiddle, game.machine.reels[0].GetSymbolInSlot(2));
			Symbol middle = game.machine.reels[0].GetSymbolInSlot(1);
			game.Do("Start", "wait 4");
			// The spin lands where the click set the reel: the same symbol is in slot 1.
			Assert.Same(middle, game.machine.reels[0].GetSymbolInSlot(1));
			// After a game without a win the reels show what a click sets.
			game.Do("click 140 -200");
			Assert.Same(game.machine.reels[0].GetSymbolInSlot(1), game.machine.GetSymbol(0, 1));
			game.Do("DebugOn");
			Assert.False(game.machine.debugMode);
		}
	}
}
