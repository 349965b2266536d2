/*
 * Reaches the red/black gamble from the 1.05 line win and picks each colour from the DebugNextCard
 * label, so every guess is known to win or lose in advance. Guesses come as Red and Black presses
 * or as key R and key B. A right guess doubles machine.totalWin and a wrong one clears it. After
 * five rounds or a take, the win passes to the credits.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The red/black gamble after a win; debug mode shows the card that will be drawn.
/// </summary>
public class GambleTests
{
	internal static Session WinAndGamble()
	{
		var game = new Session();
		game.SetReels(0, 1, 6, 13, 1);
		// GambleRed from the win steps only opens the gamble, and the wait lets the slide-in
		// finish, so the session is left waiting for round 1.
		game.Do("Start", "wait 3", "GambleRed", "wait 1");
		return game;
	}

	/// <summary>
	/// Reads the card the next draw will show: diamond and heart count as red, club and spade as
	/// black, and any other text fails the test.
	/// </summary>
	internal static bool NextIsRed(Session game)
	{
		string card = game.Label("DebugNextCard");
		Assert.Contains(card, new[] { "club", "diamond", "heart", "spade" });
		return card == "diamond" || card == "heart";
	}

	[Fact]
	public void GambleSlidesInWithTheFirstRound()
	{
		using (var game = new Session())
		{
			game.SetReels(0, 1, 6, 13, 1);
			game.Do("Start", "wait 3", "GambleBlack");
			Assert.Equal(UIManager.UIManagerStates.GambleStart, game.ui);
			Assert.DoesNotContain("Lines:", game.screen);
			Assert.DoesNotContain("FrameLabel", game.screen);
			game.Do("wait 1");
			Assert.Equal(UIManager.UIManagerStates.GambleWaiting, game.ui);
			Assert.Contains("Message1Line: Gamble 1 of 5", game.screen);
			// Each side offers double the win, e.g. 1.05 → 2.10.
			string toWin = (game.machine.totalWin * 2).ToStringF2();
			Assert.Contains("ToWinLeft: " + toWin, game.screen);
			Assert.Contains("ToWinRight: " + toWin, game.screen);
			Assert.Contains("Gamble: card Back | history ?", game.screen);
			Assert.Contains(" TakeWin Red Black ", game.screen);
		}
	}

	[Fact]
	public void FiveRightGuessesDoubleTheWinEachTimeAndTakeIt()
	{
		using (var game = WinAndGamble())
		{
			float win = game.machine.totalWin;
			float credits = game.machine.credits;
			bool red = NextIsRed(game);
			// The right colour is pressed, then the wrong one within 0.6 s. The win ends exactly
			// doubled, so the second press is not taken as a guess.
			game.Do(red ? "Red" : "Black", red ? "Black" : "Red", "wait 0.6");
			Assert.Equal(2 * win, game.machine.totalWin);
			Assert.Contains("MessageBigLine: You won!", game.screen);
			Assert.Contains("Sounds: GambleWon", game.screen);
			game.Do("wait 1");
			Assert.Contains("Message1Line: Gamble 2 of 5", game.screen);
			for (int round = 2; round <= 5; round++)
				game.Do(NextIsRed(game) ? "key R" : "key B", "wait 2");
			Assert.Contains("GambleWon5", game.screen);
			game.Do("wait 3");
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			Assert.False(Gamble.instance.gambleInProgress);
			// Five doubles multiply the win by 2^5 = 32, so 1.05 becomes 33.60, all paid to the
			// credits.
			Assert.Equal(credits + 32 * win, game.machine.credits, 3);
		}
	}

	[Fact]
	public void WrongGuessLosesTheWin()
	{
		using (var game = WinAndGamble())
		{
			float credits = game.machine.credits;
			// The wrong colour loses: the win drops to 0 and the credits gain nothing.
			game.Do(NextIsRed(game) ? "Black" : "Red", "wait 1.6");
			Assert.Contains("Message1Line: Gamble lost", game.screen);
			game.Do("wait 1");
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			Assert.False(Gamble.instance.gambleInProgress);
			Assert.Equal(0, game.machine.totalWin);
			Assert.Equal(credits, game.machine.credits);
		}
	}

	[Fact]
	public void TakeWinCollectsTheDoubledWin()
	{
		using (var game = WinAndGamble())
		{
			float win = game.machine.totalWin;
			float credits = game.machine.credits;
			// One right guess followed by TakeWin pays 2 × win, e.g. 2.10 from 1.05.
			game.Do(NextIsRed(game) ? "Red" : "Black", "wait 2", "TakeWin", "wait 1");
			Assert.Equal(UIManager.UIManagerStates.WinTransfer, game.ui);
			Assert.DoesNotContain("Message1Line", game.screen);
			game.Do("wait 2");
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			Assert.False(Gamble.instance.gambleInProgress);
			Assert.Equal(credits + 2 * win, game.machine.credits, 3);
		}
	}

	[Fact]
	public void ADoubledWinReachingTheLimitEndsTheGambleCapped()
	{
		using (var game = WinAndGamble())
		{
			// 6000 doubled is 12000, over the limit, so the win is cut to Constants.winLimit and
			// the gamble ends.
			game.machine.totalWin = 6000;
			game.Do(NextIsRed(game) ? "Red" : "Black", "wait 3");
			Assert.Equal(Constants.winLimit, game.machine.totalWin);
			Assert.False(Gamble.instance.gambleInProgress);
			Assert.Equal(UIManager.UIManagerStates.WinLimit, game.ui);
			Assert.Contains("MessageBigLine: Maximum win reached!", game.screen);
			Assert.Contains("win limit banner", game.screen);
			float credits = game.machine.credits;
			// The click on the win limit banner pays the capped win into the credits.
			game.Do("click 500 -50", "wait 3");
			Assert.Equal(credits + Constants.winLimit, game.machine.credits, 2);
		}
	}

	[Fact]
	public void AKeyWhileTheGambleSlidesInCountsNoGuess()
	{
		using (var game = WinAndGamble())
		{
			float win = game.machine.totalWin;
			// Takes the win, plays another game and opens a fresh gamble, then presses key B while
			// the gamble is still sliding in.
			game.Do("TakeWin", "wait 3", "Start", "wait 3", "GambleBlack", "key B");
			Assert.Equal(UIManager.UIManagerStates.GambleStart, game.ui);
			game.Do("wait 1");
			// The early key counted for nothing: the win is unchanged, it is still round 1 and the
			// card is face down.
			Assert.Equal(win, game.machine.totalWin);
			Assert.Contains("Message1Line: Gamble 1 of 5", game.screen);
			Assert.Contains("Gamble: card Back", game.screen);
		}
	}
}
