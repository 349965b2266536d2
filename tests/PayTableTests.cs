/*
 * Opens the pay table with Info from various states and checks its pages, its prices, how it
 * closes and what the buttons show afterwards, plus the language toggle. Info presses and sideways
 * drags turn between page 1 and page 2, which runs a WinPlanSlotMachine demo. Prices follow the
 * current bet.
 */
using Xunit;

/// <summary>
/// The pay table with its demo machine, and the language switch.
/// </summary>
public class PayTableTests
{
	[Fact]
	public void InfoShowsPageOneWithPricesAtTheCurrentBet()
	{
		using (var game = new Session())
		{
			// 0.05 can't pay the 0.20 after ChangeBet, so Start shows off; once the pay table is
			// open, Start shows on.
			game.machine.credits = 0.05f;
			game.Do("ChangeBet");
			Assert.Contains(" Start(off) ", game.screen);
			game.Do("Info", "wait 1.5");
			Assert.Contains("Pay table page 1", game.screen);
			Assert.Contains(" Start ", game.screen);
			// The swipe hint shows on opening and is gone 5 seconds later.
			Assert.True(PayTable.instance.swipeAssist.activeSelf);
			Assert.Contains("AKQJ_5: 2.00", game.screen);
			Assert.Contains("Scatter_3: 0.40", game.screen);
			game.Do("wait 5");
			Assert.False(PayTable.instance.swipeAssist.activeSelf);
			game.Do("ChangeBet");
			// A second ChangeBet while the table is open reprices it: AKQJ_5 goes from 2.00 to
			// 5.00.
			Assert.Contains("AKQJ_5: 5.00", game.screen);
		}
	}

	[Fact]
	public void InfoOrASidewaysDragSwitchesToTheDemoMachine()
	{
		using (var game = new Session())
		{
			// A second Info turns to page 2 with the demo reels.
			game.Do("Info", "wait 1", "Info", "wait 1");
			Assert.Contains("Pay table page 2", game.screen);
			Assert.Contains("Demo reels:", game.screen);
			game.Do("wait 12");
			Assert.DoesNotContain("Demo stages: Flower", game.screen);
			// A drag to the right goes back to page 1 and returns the demo machine to Normal; the
			// drag to the left turns to page 2 again.
			game.Do("drag 300 -300 600 -300", "wait 1");
			Assert.Contains("Pay table page 1", game.screen);
			Assert.Equal(SlotMachineState.Normal, WinPlanSlotMachine.instance.state);
			game.Do("drag 600 -300 200 -300", "wait 1");
			Assert.Contains("Pay table page 2", game.screen);
		}
	}

	[Fact]
	public void StartAndTakeWinCloseThePayTableAndLeaveTheButtonsOfTheirState()
	{
		using (var game = new Session())
		{
			game.SetReels(0, 1, 6, 13, 1);
			// During a win, Start closes the table without a new game: the UI is still WinSteps
			// and the credits still 99.90.
			game.Do("Start", "wait 3", "Info", "wait 1", "Start", "wait 1");
			Assert.DoesNotContain("Pay table", game.screen);
			Assert.Equal(UIManager.UIManagerStates.WinSteps, game.ui);
			Assert.Contains("CMeter: 99.90", game.screen);
			// TakeWin also closes the table and takes the win, and Idle's Start button comes back.
			game.Do("Info", "wait 1", "TakeWin", "wait 3");
			Assert.DoesNotContain("Pay table", game.screen);
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			Assert.Contains(" Start ", game.screen);
			// From Idle, Start closes the table and spins.
			game.Do("Info", "wait 1", "Start", "wait 0.5");
			Assert.Equal(UIManager.UIManagerStates.Spinning, game.ui);
			Assert.DoesNotContain(" Start ", game.screen);
		}
	}

	[Fact]
	public void APayTableOpenedAsAGambleIsLostClosesBeforeIdleComesBackWithStart()
	{
		using (var game = GambleTests.WinAndGamble())
		{
			// The wrong colour loses the gamble and Info opens the table during the loss; 3 s
			// later the table is closed and Idle shows Start.
			game.Do(GambleTests.NextIsRed(game) ? "Black" : "Red", "wait 1", "Info", "wait 3");
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			Assert.DoesNotContain("Pay table", game.screen);
			Assert.Contains(" Start ", game.screen);
		}
	}

	[Fact]
	public void AnUpwardDragAutoOrTimeHideThePayTable()
	{
		using (var game = new Session())
		{
			// A drag upward, with y going from -400 to -200, hides the table.
			game.Do("Info", "wait 1", "drag 500 -400 500 -200", "wait 1");
			Assert.DoesNotContain("Pay table", game.screen);
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			// Auto closes the table without opening the autoplay setting.
			game.Do("Info", "wait 1", "Auto", "wait 1");
			Assert.DoesNotContain("Pay table", game.screen);
			Assert.DoesNotContain("AutoPlayCounter", game.screen);
			// Left on page 2, the table is back on page 1 after 31 s and closed after 31 more.
			game.Do("Info", "wait 1", "Info", "wait 31");
			Assert.Contains("Pay table page 1", game.screen);
			game.Do("wait 31");
			Assert.DoesNotContain("Pay table", game.screen);
		}
	}

	[Fact]
	public void LanguageSwitchesEveryLabel()
	{
		using (var game = new Session())
		{
			game.SetReels(0, 5, 12, 8, 20);
			game.Do("Start", "wait 3");
			Assert.Contains("MessageBigLine: Game over", game.screen);
			// Language switches every label to German, sets currentLanguage to 1 and swaps the
			// Language button for Language2; the second press switches back.
			game.Do("Language");
			Assert.Contains("MessageBigLine: Spiel beendet", game.screen);
			Assert.Equal(1, Localization.currentLanguage);
			Assert.True(game.program.scene.buttons["Language2"].gameObject.activeSelf);
			Assert.False(game.program.scene.buttons["Language"].gameObject.activeSelf);
			game.Do("Language");
			Assert.Contains("MessageBigLine: Game over", game.screen);
		}
	}
}
