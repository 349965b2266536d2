/*
 * Runs a self-playing demo machine for the second pay-table panel. Start builds one Reel per reel
 * of the main machine's symbol provider and randomizes their offsets. StartDemo resets the morph
 * stage and starts LoopDemo, which repeats the same cycle. Each cycle spins with one of reels 1 to
 * 3 forced to a set offset, records the visible symbols, and shows any line wins for 1.5 s. It
 * then morphs through featureView for each horus in row 1. StopDemo halts every coroutine and
 * resets reels and view state. While winSequenceInProgress is true, GetSymbol answers from the
 * recorded winSymbols grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WinPlanSlotMachine : SlotMachineBase, IEOHFeatureGame
{
	public static WinPlanSlotMachine instance { get; private set; }
	public EOHFeatureView featureView;
	/// <summary>
	/// Counts the morphs done so far. LoopDemo caps it at 5, and it indexes
	/// EOHFeatureGame.symbolStages.
	/// </summary>
	private int currentMorphStage = 0;


	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
		view = WinPlanSlotMachineView.instance;
		state = SlotMachineState.Normal;

		int reelCount = SlotMachine.instance.symbolProvider.reelCount;
		reels = new Reel[reelCount];
		for (int i = 0; i < reelCount; ++i)
		{
			GameObject newReelObject = new GameObject("Reel " + i);
			newReelObject.transform.parent = transform;
			newReelObject.AddComponent<Reel>();
			Reel reelScript = newReelObject.GetComponent<Reel>();
			reelScript.Initialize(i, this);
			reels[i] = reelScript;
		}

		// Reels 0 to 4 get random offsets from 0 to 99, since the upper bound of the integer
		// Random.Range is excluded.
		for (int i = 0; i < 5; ++i) // Randomize symbols
		{
			reels[i].DebugSetOffset(Random.Range(0, 100));
		}

		winSymbols = new Symbol[reelCount, SlotMachine.instance.symbolProvider.visibleSymbolsOnReel];

		featureView.gameObject.SetActive(true);
		featureView.Initialize(WinPlanSlotMachineView.instance, currentMorphStage);
	}

	void Update()
	{
	}

	public void StartDemo()
	{
		currentMorphStage = 0;
		featureView.Initialize(WinPlanSlotMachineView.instance, 0);
		StartCoroutine(LoopDemo());
	}

	public void StopDemo()
	{
		// This also stops Morph coroutines, since they were started on this same component.
		StopAllCoroutines();
		featureView.CleanUp();
		ClearMatches();
		winSequenceInProgress = false;
		state = SlotMachineState.Normal;
		// Refresh is re-enabled in case the demo was stopped during a morph.
		view.automaticSymbolRefreshDisabled = false;

		for (int i = 0; i < 5; ++i) // Randomize symbols
		{
			reels[i].DebugSetOffset(Random.Range(0, 100));
		}

		foreach (Reel reel in reels)
		{
			reel.ClearFinished();
		}
	}

	IEnumerator LoopDemo()
	{
		yield return null; // Update may not have been called yet for all reels
		yield return null;

		while (true)
		{
			foreach (Reel reel in reels)
			{
				reel.reelView.FreezeVisibleSymbols(-1);
			}

			winSequenceInProgress = false;
			state = SlotMachineState.Spinning;

			for (int i = 0; i < 5; ++i) // Randomize symbols
			{
				reels[i].DebugSetOffset(Random.Range(0, 100));
			}

			// Picks reel 1, 2 or 3. Reel 1 gets offset 12 to 14, and reels 2 and 3 get -4 to -2.
			var horusReel = Random.Range(1, 4);

			if (horusReel == 1)
			{
				reels[horusReel].DebugSetOffset(13 + Random.Range(-1, 2)); // Two wilds
			}
			else
			{
				reels[horusReel].DebugSetOffset(-3 + Random.Range(-1, 2)); // Two wilds
			}

			foreach (Reel reel in reels)
			{
				reel.DebugSpin();
			}

			foreach (Reel reel in reels)
			{
				// Reels are awaited in order, so the loop ends only when all reels have finished.
				while (!reel.finished)
				{
					yield return null;
				}
			}

			// Set before capturing, but the capture passes ignoreWinSymbols so it still reads the
			// live reels with the override rules applied.
			winSequenceInProgress = true;
			foreach (Reel reel in reels)
			{
				reel.ClearFinished();
				for (int j = 0; j < SlotMachine.instance.symbolProvider.visibleSymbolsOnReel; ++j)
				{
					winSymbols[reel.reelId, j] = GetSymbol(reel.reelId, j, true);
				}
			}

			state = SlotMachineState.CustomAnimation;
			yield return StartCoroutine(WinPlanSlotMachineView.instance.PreWinAnimations());

			for (int i = 0; i < 10; ++i)
			{
				Match match = WinLine.GetMatchOnLine(i, this, 10);
				if (match != null)
				{
					matches.Add(match);
				}
			}

			// The pause only happens on a win, so the line loop is shown for 1.5 s.
			if (GetGlobalPrize() > 0)
			{
				state = SlotMachineState.WinLineLoops;
				yield return new WaitForSeconds(1.5f);
			}

			ClearMatches();

			yield return null; // To wait for possible coroutines to quit
			yield return null; // To wait for possible coroutines to quit

			state = SlotMachineState.FeatureCustom;

			bool morphActivated = false;

			WinPlanSlotMachineView.instance.automaticSymbolRefreshDisabled = true;
			// Checks row 1 of each reel. Each horus advances the stage by one and plays its Morph
			// to the end before the next reel is checked.
			for (var i = 0; i < 5; i++)
			{
				if (GetSymbol(i, 1) == EOHSymbol.horus && currentMorphStage < 5)
				{
					currentMorphStage += 1;
					yield return instance.StartCoroutine(featureView.Morph(currentMorphStage, i));
					morphActivated = true;
				}
			}

			if (morphActivated)
			{
				yield return instance.StartCoroutine(featureView.UndoDarkness());
			}
			WinPlanSlotMachineView.instance.automaticSymbolRefreshDisabled = false;
		}
	}

	public override Symbol GetSymbol(int reelId, int slot, bool ignoreWinSymbols = false)
	{
		// Recorded symbols are served only for visible slots. They were captured with the rules
		// already applied, so they are returned as they are.
		if (!ignoreWinSymbols && winSequenceInProgress && slot < SlotMachine.instance.symbolProvider.visibleSymbolsOnReel)
		{
			if (winSymbols[reelId, slot] == null)
			{
				Debug.LogError("winSymbol is null at " + reelId + " " + slot);
			}
			return winSymbols[reelId, slot];
		}
		Symbol s = reels[reelId].GetSymbolInSlot(slot);

		foreach (CustomSymbolMatchRule rule in SlotMachine.instance.customSymbolMatchRules)
		{
			rule.OverrideSymbol(this, reelId, slot, ref s);
		}

		return s;
	}

	public Reel GetReel(int id)
	{
		return reels[id];
	}

	public SlotMachineState getState()
	{
		return state;
	}

	public override void OnScatterAppeared(int reelId, int slot)
	{
	}

	public override void OnWildAppeared(int reelId, int slot)
	{
	}

	/// <summary>
	/// The machine acts as its own feature game. The interface members do nothing, and
	/// CheckFeatureEnd always returns false.
	/// </summary>
	public override IFeatureGameBase GetFeatureGame()
	{
		return this;
	}

	public IEnumerator Initialize()
	{
		yield break;
	}

	public IEnumerator Uninitialize(bool silent = false)
	{
		yield break;
	}

	public IEnumerator FeatureWinSequence()
	{
		yield break;
	}

	public bool isSymbolMorphed(EOHSymbol symbol)
	{
		// True for the first currentMorphStage entries. For example, at stage 2 it is true for
		// symbolStages[0] and [1].
		for (var i = 0; i < currentMorphStage; i++)
		{
			if (symbol == EOHFeatureGame.symbolStages[i])
			{
				return true;
			}
		}

		return false;
	}

	public EOHSymbol getMorphedSymbol()
	{
		// Returns the entry at index currentMorphStage, just after the ones already morphed.
		return EOHFeatureGame.symbolStages[currentMorphStage];
	}

	public bool CheckFeatureEnd()
	{
		return false;
	}

	public void SaveState()
	{
	}

	public void LoadState()
	{
	}
}
