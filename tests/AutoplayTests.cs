/*
 * Drives a Session by button names and timed waits, then checks the UI state and the labels in the
 * screen text; every test disposes its session through using. The credit sums can be traced from a
 * start of 100.00 and a bet of 0.10 per game. The stops (0, 1, 6, 13, 1) give a 1.05 win, and
 * NoWinGame's stops give none.
 */
using Xunit;

/// <summary>
/// Autoplay: setting, cancelling, running and stopping it; reels fixed through debug mode.
/// </summary>
public class AutoplayTests
{
	const int noWin = 5;

	/// <summary>
	/// With these stops a round ends without a win, as NoWinEndsInGameOverAndIdle in BaseGameTests
	/// expects, so each autoplay game only takes its bet.
	/// </summary>
	static Session NoWinGame()
	{
		var game = new Session();
		game.SetReels(0, noWin, 12, 8, 20);
		return game;
	}

	[Fact]
	public void AutoSetsSpinsAndCancelDropsThem()
	{
		using (var game = new Session())
		{
			game.Do("Auto");
			Assert.Equal(UIManager.UIManagerStates.SetAutoPlay, game.ui);
			Assert.Contains("MessageBigLine: Autoplay", game.screen);
			Assert.Contains(" Cancel ", game.screen);
			Assert.Contains("AutoPlayCounter: 10", game.screen);
			// A second press while setting raises the count from 10 to 20.
			game.Do("Auto");
			Assert.Contains("AutoPlayCounter: 20", game.screen);
			game.Do("Cancel");
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			Assert.DoesNotContain("AutoPlayCounter", game.screen);
		}
	}

	[Fact]
	public void AutoplayRunsTheGamesByThemselvesUntilZero()
	{
		using (var game = NoWinGame())
		{
			// Start begins the first game at once, so the counter already reads 9.
			game.Do("Auto", "Start");
			Assert.Equal(UIManager.UIManagerStates.AutoplaySpinning, game.ui);
			Assert.Contains("AutoPlayCounter: 9", game.screen);
			// After 3.5 s three games have begun: the counter reads 10 - 3 = 7 and the credits
			// 100.00 - 3 × 0.10 = 99.70.
			game.Do("wait 3.5");
			Assert.Contains("AutoPlayCounter: 7", game.screen);
			Assert.Contains("CMeter: 99.70", game.screen);
			Assert.Contains("MessageBigLine: Autoplay", game.screen);
			// Within 30 s all ten games have run: 100.00 - 10 × 0.10 = 99.00, autoSpin is cleared
			// and the UI is back at Idle.
			game.Do("wait 30");
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			Assert.False(game.machine.autoSpin);
			Assert.Contains("CMeter: 99.00", game.screen);
		}
	}

	[Fact]
	public void AutoplayTakesWinsWithoutAPress()
	{
		using (var game = new Session())
		{
			game.SetReels(0, 1, 6, 13, 1);
			// Two seconds in, the win steps run in their autoplay form, with no gamble offer.
			game.Do("Auto", "Start", "wait 2");
			Assert.Equal(UIManager.UIManagerStates.AutoplayWinSteps, game.ui);
			Assert.Contains("MessageBigLine: Autoplay", game.screen);
			Assert.DoesNotContain("gamble", game.screen);
			game.Do("wait 6");
			// The first bet of 0.10 goes out and the 1.05 win comes in, then the second autoplay
			// game's 0.10 goes out: 99.90 + 1.05 - 0.10.
			Assert.Equal(99.90f + 1.05f - 0.10f, game.machine.credits, 3);
		}
	}

	[Fact]
	public void TakeWinDuringAnAutoplayWinTakesItOnceAndGoesOn()
	{
		using (var game = new Session())
		{
			game.SetReels(0, 1, 6, 13, 1);
			// A TakeWin press inside the autoplay win pays it once, so the credits match the case
			// with no press, and counter 8 shows the second game has started.
			game.Do("Auto", "Start", "wait 2", "TakeWin", "wait 2");
			Assert.Equal(UIManager.UIManagerStates.AutoplaySpinning, game.ui);
			Assert.Contains("AutoPlayCounter: 8", game.screen);
			Assert.Equal(99.90f + 1.05f - 0.10f, game.machine.credits, 3);
		}
	}

	[Fact]
	public void StopAutoEndsAutoplayAfterTheRunningGame()
	{
		using (var game = NoWinGame())
		{
			// StopAuto in the first game hides the counter at once, but the running game still
			// plays to its end.
			game.Do("Auto", "Start", "StopAuto");
			Assert.DoesNotContain("AutoPlayCounter", game.screen);
			game.Do("wait 4");
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			// Only the one bet has left the credits: 100.00 - 0.10.
			Assert.Contains("CMeter: 99.90", game.screen);
		}
	}

	[Fact]
	public void AutoplayEndsWhenTheCreditsNoLongerPayTheBet()
	{
		using (var game = NoWinGame())
		{
			// 0.25 pays two bets, 0.25 → 0.15 → 0.05, and 0.05 can't pay a third 0.10, so autoplay
			// ends in InsufficientCredit.
			game.machine.credits = 0.25f;
			game.Do("Auto", "Start", "wait 8");
			Assert.Equal(UIManager.UIManagerStates.InsufficientCredit, game.ui);
			Assert.Contains("Message1Line: Insufficient credit", game.screen);
			Assert.Contains("CMeter: 0.05", game.screen);
		}
	}

	[Fact]
	public void AutoDuringAWinTakesItFirst()
	{
		using (var game = new Session())
		{
			game.SetReels(0, 1, 6, 13, 1);
			// Auto pressed while the win is shown first moves the win into the credits
			// (WinTransfer) and only then opens the autoplay setting.
			game.Do("Start", "wait 3", "Auto");
			Assert.Equal(UIManager.UIManagerStates.WinTransfer, game.ui);
			game.Do("wait 2");
			Assert.Equal(UIManager.UIManagerStates.SetAutoPlay, game.ui);
			// No further bet has been taken: 99.90 + 1.05.
			Assert.Equal(99.90f + 1.05f, game.machine.credits, 3);
		}
	}
}
