/*
 * Plays rounds into and through the free games, mostly with the stops that trigger them. It
 * inspects machine fields such as winSymbols, matches, the scatter and tease values and the
 * feature game's morph stage alongside the screen text. FreeGames leaves a session at the start of
 * the free games. From there the tests expect each free game to raise currentMorphStage by one,
 * and they check MorphedSymbolMatchRule directly against EOHFeatureGame.symbolStages.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The expanding wild, teasing reels and the free games with their morph ladder; reels fixed
/// through debug mode. At (7, 8, 9, 2, 0) three pyramids land and the wild stands in reel 3's
/// middle row.
/// </summary>
public class FeatureTests
{
	/// <summary>
	/// Sets the triggering stops, waits through the begin banner, clicks at (500, -50) to leave it
	/// and waits a second, which leaves the UI in FeatureStart.
	/// </summary>
	static Session FreeGames()
	{
		var game = new Session();
		game.SetReels(7, 8, 9, 2, 0);
		game.Do("Start", "wait 4", "click 500 -50", "wait 1");
		return game;
	}

	[Fact]
	public void TheWildExpandsOverItsReelAndStandsInOnLines()
	{
		using (var game = new Session())
		{
			game.SetReels(0, 1, 2, 3, 5);
			// Steps frame by frame until the reels stop, so the Bells state is caught before it
			// moves on.
			for (game.Do("Start"); game.machine.state == SlotMachineState.Spinning;)
				EngineLoop.Frame();
			Assert.Equal(UIManager.UIManagerStates.Bells, game.ui);
			game.Do("wait 3");
			Assert.Contains("Horus1", game.screen);
			// winSymbols is indexed [reel, row], and the expanded wild must fill rows 1 and 2 of
			// reel 2.
			Assert.Same(EOHSymbol.horus, game.machine.winSymbols[2, 1]);
			Assert.Same(EOHSymbol.horus, game.machine.winSymbols[2, 2]);
			// Through the wild, the line with lineId 0 pays A over four reels.
			Match middle = game.machine.matches.Find(match => match.line.lineId == 0);
			Assert.Same(EOHSymbol.a, middle.symbol);
			Assert.Equal(4, middle.numSymbols);
		}
	}

	[Fact]
	public void TwoScattersMakeTheLaterReelsTease()
	{
		using (var game = new Session())
		{
			game.SetReels(0, 1, 6, 13, 1);
			int plain = 0;
			// The update part counts the frames, so plain is the length of a spin with the
			// line-win stops.
			for (game.Do("Start"); game.machine.state == SlotMachineState.Spinning; plain++)
				EngineLoop.Frame();
			// Takes the win and lets the round finish before the second spin.
			game.Do("wait 10", "TakeWin", "wait 3");
			// Reels 0 and 1 now hold scatters (firstScatter 0, scatterCount 2), so teasing starts
			// at reel 2.
			game.SetReels(7, 8, 6, 13, 1);
			int teased = 0;
			for (game.Do("Start"); game.machine.state == SlotMachineState.Spinning; teased++)
				EngineLoop.Frame();
			Assert.Equal(2, game.machine.scatterCount);
			Assert.Equal(0, game.machine.firstScatter);
			Assert.Equal(2, game.machine.firstReelToTease);
			// Teasing must lengthen the spin by more than 30 frames.
			Assert.True(teased > plain + 30);
		}
	}

	[Fact]
	public void ThreeScattersTriggerTheFeatureBanner()
	{
		using (var game = new Session())
		{
			game.SetReels(7, 8, 9, 2, 0);
			game.Do("Start", "wait 4");
			Assert.Equal(UIManager.UIManagerStates.FeatureTrigger, game.ui);
			Assert.Equal(SlotMachineState.FeatureBegin, game.machine.state);
			Assert.Contains("PyramidFeature", game.screen);
			Assert.Contains("Message1Line: Free games won!", game.screen);
			Assert.Contains("feature begin banner", game.screen);
			// The three scatters pay 0.2 at 0.01 per line.
			Assert.Equal(0.2f, game.machine.totalWin, 3);
			// With no touch, the banner is still up 5 seconds later.
			game.Do("wait 5");
			Assert.Contains("feature begin banner", game.screen);
		}
	}

	[Fact]
	public void FreeGamesTakeNoBetAndStopCutsThemShort()
	{
		using (var game = FreeGames())
		{
			Assert.Equal(UIManager.UIManagerStates.FeatureStart, game.ui);
			Assert.Contains("Scenery feature", game.screen);
			Assert.Contains("Feature stages: Flower       Key", game.screen);
			game.Do("Start");
			Assert.Equal(UIManager.UIManagerStates.FeatureSpinning, game.ui);
			Assert.Contains("MessageBigLine: Free game 1 of 10", game.screen);
			// Free game 1 takes no bet: the credits stay at 99.90, the 100.00 less the triggering
			// game's 0.10.
			Assert.Contains("CMeter: 99.90", game.screen);
			game.Do("Stop");
			Assert.Equal(UIManager.UIManagerStates.FeatureTruncating, game.ui);
		}
	}

	[Fact]
	public void AWildInTheMiddleRowClimbsTheMorphLadder()
	{
		using (var game = FreeGames())
		{
			// Runs frames until the machine enters FeatureCustom and then until it leaves,
			// catching FeatureSpecial and then FeatureBells.
			for (game.Do("Start"); game.machine.state != SlotMachineState.FeatureCustom;)
				EngineLoop.Frame();
			Assert.Equal(UIManager.UIManagerStates.FeatureSpecial, game.ui);
			while (game.machine.state == SlotMachineState.FeatureCustom)
				EngineLoop.Frame();
			Assert.Equal(UIManager.UIManagerStates.FeatureBells, game.ui);
			game.Do("wait 10");
			// The wild in the middle row raised the morph stage from 0 to 1. The stage row shows
			// it, and so do the HorusMorph and SymbolMorph1 sounds after the five reel stops.
			Assert.Equal(1, game.machine.featureGame.currentMorphStage);
			Assert.Contains("Feature stages: Key          Key          Scarab", game.screen);
			Assert.Contains("Sounds: ReelStop ReelStop ReelStop ReelStop ReelStop HorusMorph SymbolMorph1", game.screen);
			// Reel 2's bottom flower now counts and shows as a key.
			Assert.Same(EOHSymbol.key, game.machine.winSymbols[2, 0]);
			string bottomRow = game.screen.Split("Reels:\n")[1].Split('\n')[2];
			Assert.Equal("Key", bottomRow.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)[2]);
			Assert.Equal(UIManager.UIManagerStates.FeatureWinSteps, game.ui);
		}
	}

	[Fact]
	public void TheMorphRuleCountsLowerStagesAsTheCurrentOne()
	{
		using (var game = FreeGames())
		{
			var feature = game.machine.featureGame;
			// At each stage from 0 to 5, every lower entry of symbolStages reads as the current
			// stage's symbol and the rest keep their own. At stage 2, for example, entries 0 and 1
			// become symbolStages[2] and entries 3 to 5 stay. The horus wild is left as it is at
			// every stage.
			var rule = new MorphedSymbolMatchRule();
			for (int stage = 0; stage <= 5; stage++)
			{
				Assert.Same(EOHFeatureGame.symbolStages[stage], feature.getMorphedSymbol());
				for (int i = 0; i < 6; i++)
				{
					Symbol symbol = EOHFeatureGame.symbolStages[i];
					rule.OverrideSymbol(game.machine, 0, 0, ref symbol);
					Assert.Equal(i < stage, feature.isSymbolMorphed(EOHFeatureGame.symbolStages[i]));
					Assert.Same(EOHFeatureGame.symbolStages[i < stage ? stage : i], symbol);
				}
				Symbol wild = EOHSymbol.horus;
				rule.OverrideSymbol(game.machine, 0, 0, ref wild);
				Assert.Same(EOHSymbol.horus, wild);
				// Plays one free game so the next pass checks the stage one higher.
				game.Do("Start", "wait 20");
			}
		}
	}

	[Fact]
	public void AFreeGameReachingTheLimitEndsTheFeatureAsItIsTaken()
	{
		using (var game = FreeGames())
		{
			// From 9999.9, any free-game win of 0.10 or more reaches the 10000 limit.
			game.machine.totalWin = 9999.9f;
			game.Do("Start", "wait 20");
			Assert.Equal(UIManager.UIManagerStates.WinLimit, game.ui);
			// The click takes the capped win and ends the feature at once: normal scenery, no
			// stage row, feature inactive.
			game.Do("click 500 -50", "wait 3");
			Assert.Equal(UIManager.UIManagerStates.Idle, game.ui);
			Assert.Contains("Scenery normal", game.screen);
			Assert.DoesNotContain("Feature stages", game.screen);
			Assert.False(game.machine.featureGame.isActive);
		}
	}

	[Fact]
	public void TheFeatureEndsWithItsBannerAndOffersTheWin()
	{
		using (var game = FreeGames())
		{
			for (int freeGame = 1; freeGame <= 10; freeGame++)
				game.Do("Start", "wait 20");
			Assert.Contains("feature end banner", game.screen);
			Assert.Contains("FeatureEndCaption: You have won 10.50 in free games", game.screen);
			game.Do("click 500 -50", "wait 1");
			Assert.Equal(UIManager.UIManagerStates.FeatureExit, game.ui);
			Assert.Contains("Scenery normal", game.screen);
			Assert.DoesNotContain("Feature stages", game.screen);
			Assert.Contains(" GambleRed GambleBlack TakeWin ", game.screen);
			// The feature's 10.50 adds to the 0.2 the scatters paid, giving 10.7, which is then
			// offered to gamble or take.
			Assert.Equal(10.7f, game.machine.totalWin, 3);
		}
	}
}
