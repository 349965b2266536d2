using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main machine: credits and bets, the course of a game from the spin to the win, the free
/// games, autoplay and what a saved game holds. The buttons reach it through ButtonManager.
/// </summary>
public class SlotMachine : SlotMachineBase
{
	public static SlotMachine instance { get; private set; }

	/// <summary>
	/// The smallest total bet a game is played with.
	/// </summary>
	public const float minTotalBet = 0.05f;

	public EOHFeatureGame featureGame;
	public float startCredits = 100;
	public float[] betsPerLine = { 0.01f, 0.02f, 0.05f, 0.1f, 0.2f, 0.5f, 1, 2 };
	public int autoSpinStep = 10;

	public SymbolProvider symbolProvider { get; private set; }
	public readonly List<CustomSymbolMatchRule> customSymbolMatchRules = new List<CustomSymbolMatchRule> { new MorphedSymbolMatchRule() };

	public float credits;
	public int betIndex;
	public int maxLines = 10;
	public float totalWin;
	public int scatterCount;
	public int firstScatter = -1;
	public int firstReelToTease;
	public bool autoSpin;
	public int autoSpinCount;
	public bool debugMode;
	public bool maxWinCelebration;

	bool gameRunning;
	Coroutine winCelebration;

	public float betPerLine { get { return betsPerLine[betIndex]; } }

	/// <summary>
	/// The total bet: bet per line times the lines played.
	/// </summary>
	public float bet { get { return betPerLine * maxLines; } }

	void Awake()
	{
		instance = this;
		symbolProvider = new SymbolProvider();
	}

	void Start()
	{
		view = SlotMachineView.instance;
		int reelCount = symbolProvider.reelCount;
		reels = new Reel[reelCount];
		for (int i = 0; i < reelCount; i++)
		{
			GameObject reelObject = new GameObject("Reel " + i);
			reelObject.transform.parent = transform;
			reels[i] = reelObject.AddComponent<Reel>();
			reels[i].Initialize(i, this);
		}
		winSymbols = new Symbol[reelCount, symbolProvider.visibleSymbolsOnReel];
		firstReelToTease = reelCount;
	}

	public ReelPadding CreateReelPadding()
	{
		return new LeftToRightReelPadding();
	}

	public override Symbol GetSymbol(int reelId, int slot, bool ignoreWinSymbols = false)
	{
		if (!ignoreWinSymbols && winSequenceInProgress && slot < symbolProvider.visibleSymbolsOnReel)
			return winSymbols[reelId, slot];
		Symbol symbol = reels[reelId].GetSymbolInSlot(slot);
		foreach (CustomSymbolMatchRule rule in customSymbolMatchRules)
			rule.OverrideSymbol(this, reelId, slot, ref symbol);
		return symbol;
	}

	/// <summary>
	/// The symbol that wins count on: the win symbols while a win sequence runs.
	/// </summary>
	public Symbol GetSymbolForMatch(int reelId, int slot)
	{
		return GetSymbol(reelId, slot);
	}

	/// <summary>
	/// Once two scatters have landed, the reels after the second one tease.
	/// </summary>
	public override void OnScatterAppeared(int reelId, int slot)
	{
		if (firstScatter < 0)
			firstScatter = reelId;
		scatterCount++;
		if (scatterCount == 2)
			firstReelToTease = reelId + 1;
	}

	/// <summary>
	/// The wild expands only after every reel has stopped (SlotMachineView.PreWinAnimations).
	/// </summary>
	public override void OnWildAppeared(int reelId, int slot)
	{
	}

	public override IFeatureGameBase GetFeatureGame()
	{
		return featureGame;
	}

	/// <summary>
	/// Start and Stop: starts a game, or cuts the spinning reels short.
	/// </summary>
	public void Spin()
	{
		if (state == SlotMachineState.Spinning)
		{
			foreach (Reel reel in reels)
				reel.Truncate();
			SetUI(featureGame.isActive ? UIManager.UIManagerStates.FeatureTruncating :
				autoSpin ? UIManager.UIManagerStates.AutoplayTruncating : UIManager.UIManagerStates.Truncating);
			return;
		}
		if (gameRunning)
			return;
		// Over a win that is shown, or the gamble, Start only closes the pay table.
		if (PayTable.instance.isShown && (totalWin > 0 && !featureGame.isActive || Gamble.instance.gambleInProgress))
		{
			PayTable.instance.HidePayTable();
			return;
		}
		if (autoSpinCount > 0 && !autoSpin && !featureGame.isActive)
			StartCoroutine(AutoPlay());
		else
			StartCoroutine(PlayGame());
	}

	IEnumerator PlayGame()
	{
		gameRunning = true;
		if (PayTable.instance.isShown)
			yield return PayTable.instance.HidePayTable();
		state = SlotMachineState.Spinning;
		// Persistence.LoadState tells of a restored spin only after it has called Spin.
		yield return null;
		bool restored = Persistence.lastSpinOnLoad;
		Persistence.lastSpinOnLoad = false;
		bool free = featureGame.isActive;
		if (!free && !restored)
		{
			if (bet < minTotalBet - 0.005f || credits - bet < -0.005f)
			{
				gameRunning = false;
				if (bet < minTotalBet - 0.005f)
				{
					state = SlotMachineState.Normal;
					LabelManager.OnTooLowBet();
				}
				else
					SetIdle();
				yield break;
			}
			credits -= bet;
		}
		StopWinCelebration(true);
		if (free)
		{
			if (!restored)
				featureGame.freeGamesPlayed++;
			LabelManager.OnFreeGame(featureGame.freeGamesCount, featureGame.freeGamesPlayed);
		}
		else
			LabelManager.OnSpin();
		UpdateMeters();

		scatterCount = 0;
		firstScatter = -1;
		firstReelToTease = reels.Length;
		foreach (Reel reel in reels)
		{
			reel.reelView.FreezeVisibleSymbols(-1);
			if (!restored && !debugMode)
				reel.CalculateNextOffset();
		}
		state = SlotMachineState.Spinning;
		Persistence.SaveState(true);
		foreach (Reel reel in reels)
		{
			// In debug mode the reels stop where they were set.
			if (debugMode && !restored)
				reel.DebugSpin();
			else
				reel.Spin();
		}
		Sounds.instance.Play(Sounds.eSounds.ReelSpin, true);
		SetUI(free ? UIManager.UIManagerStates.FeatureSpinning : UIManager.UIManagerStates.Spinning);
		foreach (Reel reel in reels)
			while (!reel.finished)
				yield return null;

		state = SlotMachineState.Bell;
		SetUI(free ? UIManager.UIManagerStates.FeatureBells : UIManager.UIManagerStates.Bells);
		winSequenceInProgress = true;
		foreach (Reel reel in reels)
		{
			reel.ClearFinished();
			for (int slot = 0; slot < symbolProvider.visibleSymbolsOnReel; slot++)
				winSymbols[reel.reelId, slot] = GetSymbol(reel.reelId, slot, true);
		}
		state = SlotMachineState.CustomAnimation;
		yield return StartCoroutine(SlotMachineView.instance.PreWinAnimations());
		if (free)
		{
			state = SlotMachineState.FeatureCustom;
			SetUI(UIManager.UIManagerStates.FeatureSpecial);
			view.automaticSymbolRefreshDisabled = true;
			yield return StartCoroutine(featureGame.FeatureWinSequence());
			view.automaticSymbolRefreshDisabled = false;
			SetUI(UIManager.UIManagerStates.FeatureBells);
		}

		for (int lineId = 0; lineId <= 10; lineId++)
		{
			Match match = WinLine.GetMatchOnLine(lineId, this, maxLines);
			if (match != null)
				matches.Add(match);
		}
		float win = GetGlobalPrize();
		totalWin += win;
		if (free)
			featureGame.featureWin += win;
		CapTotalWin();
		Persistence.SaveState(false);

		if (!free && scatterCount >= 3)
			yield return StartCoroutine(BeginFeature());
		else if (win > 0)
		{
			// Free games stay in FeatureBells until the win is counted.
			if (!free && !maxWinCelebration)
			{
				SetUI(UIManager.UIManagerStates.WinSteps);
				if (!autoSpin)
					LabelManager.OnWin();
			}
			Sounds.instance.Play(Sounds.eSounds.Win);
			winCelebration = StartCoroutine(CelebrateWin());
			// Until the lines loop, or TakeWin has paid the win.
			if ((autoSpin || free) && !maxWinCelebration)
				while (state != SlotMachineState.WinLineLoops && totalWin > 0)
					yield return null;
		}

		if (maxWinCelebration)
			yield return StartCoroutine(TakeCappedWin());
		else if (free && featureGame.CheckFeatureEnd())
			yield return StartCoroutine(EndFeature());
		else if (free)
			SetUI(UIManager.UIManagerStates.FeatureWinSteps);
		else if (win <= 0 && !featureGame.isActive)
		{
			winSequenceInProgress = false;
			LabelManager.OnGameOver();
			if (PayTable.instance.isShown)
				yield return PayTable.instance.HidePayTable();
			SetIdle();
		}
		gameRunning = false;
	}

	/// <summary>
	/// The win capped at the limit: its message and banner until a touch takes it.
	/// </summary>
	IEnumerator TakeCappedWin()
	{
		SetUI(UIManager.UIManagerStates.WinLimit);
		LabelManager.OnWinLimit();
		BackgroundView.instance.ShowWinLimitBanner(totalWin);
		yield return StartCoroutine(new Interruptable(false).Block());
		if (featureGame.isActive)
			yield return StartCoroutine(featureGame.Uninitialize(true));
		yield return StartCoroutine(TakeWin());
	}

	/// <summary>
	/// Caps the total win at the win limit, which it then celebrates.
	/// </summary>
	void CapTotalWin()
	{
		if (totalWin < Constants.winLimit)
			return;
		totalWin = Constants.winLimit;
		maxWinCelebration = true;
	}

	/// <summary>
	/// Shows each match in turn, counts the win up on the meter, then loops the match lines.
	/// </summary>
	IEnumerator CelebrateWin()
	{
		state = SlotMachineState.WinSteps;
		SlotMachineView.instance.ShowRedGlow();
		foreach (Match match in matches)
		{
			match.ShowMatchLine();
			yield return new WaitForSeconds(1);
		}
		state = SlotMachineState.WinTune;
		WinCounter.instance.CountUp(totalWin);
		while (WinCounter.instance.isCounting)
			yield return null;
		state = SlotMachineState.WinLineLoops;
		while (matches.Count > 0)
		{
			foreach (Match match in matches.ToArray())
			{
				match.ShowMatchLine();
				yield return new WaitForSeconds(1.5f);
			}
		}
	}

	public void StopWinCelebration(bool showCurrentLines)
	{
		if (winCelebration != null)
			StopCoroutine(winCelebration);
		winCelebration = null;
		SlotMachineView.instance.HideRedGlow();
		ClearMatches();
		winSequenceInProgress = false;
		state = SlotMachineState.Normal;
		if (showCurrentLines)
			LineManager.instance.ShowCurrentLines();
		else
			LineManager.instance.HideAllLines();
	}

	IEnumerator BeginFeature()
	{
		state = SlotMachineState.FeatureBegin;
		// Saved with the feature on, so a restart during the banner starts it.
		Persistence.SaveState(false);
		SetUI(UIManager.UIManagerStates.FeatureTrigger);
		LabelManager.FeatureGameStartMessage();
		Sounds.instance.Play(Sounds.eSounds.FeatureStart);
		LineManager.instance.ShowScatterFrames();
		WinCounter.instance.CountUp(totalWin);
		yield return BackgroundView.instance.ShowFeatureBeginBanner();
		StopWinCelebration(true);
		yield return StartCoroutine(featureGame.Initialize());
		SetUI(UIManager.UIManagerStates.FeatureStart);
		Persistence.SaveState(false);
	}

	IEnumerator EndFeature()
	{
		yield return StartCoroutine(featureGame.Uninitialize());
		SetUI(UIManager.UIManagerStates.FeatureExit);
		if (!autoSpin)
			LabelManager.OnWin();
		Persistence.SaveState(false);
	}

	public void OnGamble()
	{
		StopWinCelebration(false);
		Gamble.instance.StartGamble();
	}

	/// <summary>
	/// A gamble win; one that reaches the win limit ends the gamble, and a touch takes it.
	/// </summary>
	public void DoubleTotalWin()
	{
		totalWin *= 2;
		CapTotalWin();
		WinCounter.instance.CountUp(totalWin);
		if (maxWinCelebration)
			StartCoroutine(EndGambleAtWinLimit());
	}

	IEnumerator EndGambleAtWinLimit()
	{
		yield return Gamble.instance.StartCoroutine(Gamble.instance.SlideOut());
		yield return StartCoroutine(TakeCappedWin());
	}

	public void ResetTotalWin()
	{
		totalWin = 0;
		WinCounter.instance.CountUp(0);
		UIManager.instance.WinMeter.SetActive(false);
	}

	/// <summary>
	/// A lost gamble ends the game once the gamble has slid out.
	/// </summary>
	public void OnGambleEnded()
	{
		if (totalWin <= 0)
			StartCoroutine(IdleAfterGamble());
	}

	IEnumerator IdleAfterGamble()
	{
		while (Gamble.instance.gambleInProgress)
			yield return null;
		LineManager.instance.ShowCurrentLines();
		SetIdle();
	}

	public void OnTakeWin()
	{
		StartCoroutine(TakeWin());
	}

	IEnumerator TakeWin()
	{
		if (Gamble.instance.gambleInProgress)
		{
			LabelManager.ClearMessages();
			yield return Gamble.instance.StartCoroutine(Gamble.instance.SlideOut());
		}
		StopWinCelebration(true);
		BackgroundView.instance.HideWinLimitBanner();
		maxWinCelebration = false;
		SetUI(UIManager.UIManagerStates.WinTransfer);
		Persistence.SaveState(false);
		yield return StartCoroutine(WinCounter.instance.Transfer());
		Persistence.SaveState(false);
		LabelManager.OnGameOver();
		// The pay table puts Start back as it found it, so it closes before Start changes.
		if (PayTable.instance.isShown)
			yield return PayTable.instance.HidePayTable();
		SetIdle();
	}

	/// <summary>
	/// Between games: Idle, or InsufficientCredit when the credits do not pay the total bet; out of
	/// credits altogether, a new game follows the next touch. Autoplay goes on by itself.
	/// </summary>
	void SetIdle()
	{
		state = SlotMachineState.Normal;
		if (autoSpin)
			return;
		if (credits < minTotalBet - 0.005f && totalWin <= 0)
			StartCoroutine(OutOfCredits());
		else if (credits - bet < -0.005f)
		{
			SetUI(UIManager.UIManagerStates.InsufficientCredit);
			LabelManager.OnInsufficientCredits();
		}
		else
			SetUI(autoSpinCount > 0 ? UIManager.UIManagerStates.SetAutoPlay : UIManager.UIManagerStates.Idle);
	}

	IEnumerator OutOfCredits()
	{
		SetUI(UIManager.UIManagerStates.AllDisabled);
		LabelManager.OnNotEnoughCredits();
		yield return new WaitForSeconds(3);
		LabelManager.TouchToContinue();
		yield return StartCoroutine(new Interruptable(false).Block());
		NewGame();
	}

	/// <summary>
	/// A new game: the starting credits and reels at random.
	/// </summary>
	public void NewGame()
	{
		credits = startCredits;
		totalWin = 0;
		foreach (Reel reel in reels)
			reel.Randomize();
		LabelManager.ClearMessages();
		UpdateMeters();
		LineManager.instance.ShowCurrentLines();
		Persistence.SaveState(false);
		SetIdle();
	}

	public void UpdateMeters()
	{
		LabelManager.instance.CMeter.textRaw = credits.ToStringF2();
		LabelManager.instance.BLine.textRaw = betPerLine.ToStringF2();
		LabelManager.instance.TBet.textRaw = bet.ToStringF2();
	}

	public void ChangeBetPerLine()
	{
		betIndex = (betIndex + 1) % betsPerLine.Length;
		OnBetChanged();
	}

	public void ChangeLines()
	{
		maxLines = maxLines % 10 + 1;
		OnBetChanged();
	}

	void OnBetChanged()
	{
		UpdateMeters();
		WinPlan1.instance.UpdatePrices();
		LineManager.instance.ShowCurrentLines();
		LabelManager.ClearMessages();
		SetIdle();
	}

	/// <summary>
	/// Auto adds auto spins; a win that is shown is taken first.
	/// </summary>
	public void AddAutoSpin()
	{
		UIManager.UIManagerStates uiState = UIManager.instance.UIManagerState;
		if (uiState == UIManager.UIManagerStates.WinSteps || uiState == UIManager.UIManagerStates.FeatureExit)
			OnTakeWin();
		autoSpinCount += autoSpinStep;
		LabelManager.OnAutoPlay();
		LabelManager.RefreshAutoPlay();
		if (uiState == UIManager.UIManagerStates.Idle)
			SetUI(UIManager.UIManagerStates.SetAutoPlay);
		Persistence.SaveState(false);
	}

	public void CancelAutoSpin()
	{
		autoSpinCount = 0;
		LabelManager.RefreshAutoPlay();
		LabelManager.ClearMessages();
		SetIdle();
		Persistence.SaveState(false);
	}

	/// <summary>
	/// Autoplay ends after the game that is running.
	/// </summary>
	public void StopAutoSpin()
	{
		autoSpinCount = 0;
		LabelManager.RefreshAutoPlay();
	}

	IEnumerator AutoPlay()
	{
		autoSpin = true;
		UIManager.instance.OnAutoPlayChanged();
		// A spin that Persistence.LoadState restores, while the start screen shows, was counted and
		// paid before the restart.
		bool restored = Startup.shown;
		while (restored || autoSpinCount > 0 && credits - bet >= -0.005f)
		{
			if (!restored)
				autoSpinCount--;
			restored = false;
			LabelManager.RefreshAutoPlay();
			yield return StartCoroutine(PlayGame());
			while (featureGame.isActive)
				yield return StartCoroutine(PlayGame());
			if (totalWin > 0)
				yield return StartCoroutine(TakeWin());
		}
		autoSpin = false;
		autoSpinCount = 0;
		LabelManager.RefreshAutoPlay();
		UIManager.instance.OnAutoPlayChanged();
		SetIdle();
	}

	/// <summary>
	/// Sets the UI state, in its autoplay form while autoplay runs.
	/// </summary>
	void SetUI(UIManager.UIManagerStates uiState)
	{
		UIManager.instance.UIManagerState = uiState;
		UIManager.instance.OnAutoPlayChanged();
	}

	public void DebugMoveReel(int reelId, int delta)
	{
		reels[reelId].DebugMove(delta);
	}

	public void SaveState()
	{
		PlayerPrefs.SetInt("em", 1);
		PlayerPrefs.SetFloat("cR", credits);
		PlayerPrefs.SetInt("bI", betIndex);
		PlayerPrefs.SetInt("lN", maxLines);
		PlayerPrefs.SetFloat("tW", totalWin);
		PlayerPrefs.SetInt("aS", autoSpinCount);
		foreach (Reel reel in reels)
			reel.SaveState();
	}

	public void LoadState()
	{
		credits = PlayerPrefs.GetFloat("cR");
		betIndex = PlayerPrefs.GetInt("bI");
		maxLines = PlayerPrefs.GetInt("lN");
		totalWin = PlayerPrefs.GetFloat("tW");
		autoSpinCount = PlayerPrefs.GetInt("aS");
		maxWinCelebration = totalWin >= Constants.winLimit;
		foreach (Reel reel in reels)
			reel.LoadState();
		UpdateMeters();
		LineManager.instance.ShowCurrentLines();
		LabelManager.RefreshAutoPlay();
		StartCoroutine(RestoreGameStep());
	}

	/// <summary>
	/// Once the feature game and the gamble have loaded too, offers what the saved game stood at.
	/// </summary>
	IEnumerator RestoreGameStep()
	{
		yield return null;
		if (totalWin > 0)
			WinCounter.instance.CountUp(totalWin);
		if (gameRunning || Gamble.instance.gambleInProgress)
			yield break;
		if (maxWinCelebration)
			yield return StartCoroutine(TakeCappedWin());
		else if (featureGame.CheckFeatureEnd())
		{
			SetUI(UIManager.UIManagerStates.FeatureBells);
			yield return StartCoroutine(EndFeature());
		}
		else if (featureGame.isActive)
			SetUI(featureGame.freeGamesPlayed > 0 ? UIManager.UIManagerStates.FeatureWinSteps : UIManager.UIManagerStates.FeatureStart);
		else if (totalWin > 0)
		{
			SetUI(UIManager.UIManagerStates.WinSteps);
			LabelManager.OnWin();
		}
		else
			SetIdle();
	}
}
