/*
 * Main slot machine view, kept as a singleton. Awake registers the instance and throws on a second
 * one, and Start creates and initializes one ReelView child per reel of the model. The view
 * computes symbol screen positions from the Constants layout and passes red glow and frozen-symbol
 * calls to every reel. It picks each symbol's animation name by combining the machine state, win
 * checks and the behaviours in customSymbolAnimations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlotMachineView : SlotMachineViewBase
{
	private SymbolProvider symbolProvider;
	public GameObject symbolViewPrefab;
	private SlotMachineBase slotMachine;

	public static SlotMachineView instance
	{
		get;
		private set;
	}
	void Awake()
	{
		if (SlotMachineView.instance != null)
		{
			Debug.Log("Cannot initialize 2 slot machine views!");
			throw new System.Exception();
		}
		SlotMachineView.instance = this;
		// SlotMachine.instance must already exist when this view awakes.
		symbolProvider = SlotMachine.instance.symbolProvider;
	}

	// Use this for initialization
	void Start()
	{
		// model is set here, before the reel views are initialized, because ReelView reads it
		// during updates.
		this.model = SlotMachine.instance;
		slotMachine = SlotMachine.instance;
		int reelCount = symbolProvider.reelCount;
		reels = new ReelView[reelCount];
		for (int i = 0; i < reelCount; i++)
		{
			GameObject reelAnimator = new GameObject("Reel " + i);
			reelAnimator.transform.parent = this.transform;
			reelAnimator.transform.localPosition = Vector3.zero;
			reelAnimator.transform.localScale = Vector3.one;
			reelAnimator.AddComponent<ReelView>();
			ReelView reelView = reelAnimator.GetComponent<ReelView>();
			reelView.Initialize(slotMachine.reels[i], this);
			this.reels[i] = reelView;
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	public override Vector3 GetSymbolPosition(int reelId, int symbolSlot, float offset)
	{
		int visibleSymbols = SlotMachine.instance.symbolProvider.visibleSymbolsOnReel;
		// y = -(top + (visibleSymbols - slot + offset - 0.5) * size); with three visible symbols,
		// slot 0 sits 2.5 sizes below the top padding, slot 2 sits 0.5 below, slot 3 sits half a
		// size above it, and a positive offset moves a symbol down.
		return new Vector3(Constants.symbolScreenLeftPadding + reelId * Constants.symbolSize + reelId * Constants.symbolInternalPadding + Constants.symbolSize / 2, -(Constants.symbolScreenTopPadding + ((visibleSymbols - symbolSlot + offset) - 0.5f) * Constants.symbolSize));
	}

	public void ShowRedGlow()
	{
		foreach (ReelView reelView in reels)
		{
			reelView.ShowRedGlow();
		}
	}

	public void HideRedGlow()
	{
		foreach (ReelView reelView in reels)
		{
			reelView.HideRedGlow();
		}
	}

	public override string GetAnimationName(int reelId, int slot)
	{
		Symbol symbol = slotMachine.GetSymbol(reelId, slot, false);
		// during missions
		if (symbol == null)
			return null;

		// Before CustomAnimation the plain name is returned.
		if (SlotMachine.instance.state < SlotMachineState.CustomAnimation)
			return symbol.name;

		string name = symbol.name;

		// give the current symbol to the custom behaviours
		bool animate = true;
		// Each behaviour is called even after one returns false, since the call comes before &&
		// animate; any false blocks the Anim suffix, while each may still rewrite name.
		foreach (var behaviour in customSymbolAnimations)
		{
			animate = behaviour.OverrideSymbolAnimation(slotMachine, reelId, slot, symbol, ref name) && animate;
		}

		// The Anim suffix is added only from WinSteps on and only for visible slots IsWinning
		// reports.
		if (SlotMachine.instance.state >= SlotMachineState.WinSteps &&
			slot < SlotMachine.instance.symbolProvider.visibleSymbolsOnReel &&
			IsWinning(reelId, slot) && animate)
		{
			name += "Anim";
		}
		return name;
	}

	public void ClearFrozenSymbols()
	{
		foreach (ReelView reelView in reels)
		{
			reelView.ClearFrozenSymbols();
		}
	}

	public bool IsWinning(int reelId, int slot)
	{
		// Behaviours may change the result in list order; the last one to write it wins.
		bool winning = model.GlobalIsWinning(reelId, slot);

		foreach (var animBehaviour in customSymbolAnimations)
			animBehaviour.OverrideIsWinning(slotMachine, reelId, slot, ref winning);

		return winning;
	}

    public IEnumerator PreWinAnimations(bool skipToEnd = false)
    {
        // Starts every behaviour's pre-animation in parallel and finishes only after all of them
        // end.
        foreach (var anim in customSymbolAnimations)
            StartCoroutineParallel(anim.PlayPreAnimation(slotMachine, skipToEnd));

        yield return WaitForParallelCoroutines();
    }

    public readonly List<CustomSymbolBehaviour> customSymbolAnimations = new List<CustomSymbolBehaviour>();


	public override string OverrideSymbolLayer()
	{
		return null;
	}
}
