/*
 * Lays out and names symbols for the demo machine. Start creates one ReelView per reel of
 * WinPlanSlotMachine on the InfoSymbols layer. GetSymbolPosition places symbols using the shared
 * constants. GetAnimationName returns a symbol's name, adding "Anim" for winning visible symbols
 * from WinSteps on. Custom behaviours come from the main SlotMachineView: they can rename symbols,
 * change whether a symbol is winning, and play pre-win animations.
 */
using UnityEngine;
using System.Collections;

public class WinPlanSlotMachineView : SlotMachineViewBase
{
	public static WinPlanSlotMachineView instance { get; private set; }
	SymbolProvider symbolProvider;

	public float padding = 0;

	void Awake()
	{
		// A second instance throws.
		if (instance != null)
		{
			Debug.Log("Cannot initialize 2 slot machine views!");
			throw new System.Exception();
		}
		instance = this;

		// SlotMachine.instance must already be set when this Awake runs.
		symbolProvider = SlotMachine.instance.symbolProvider;
	}

	// Use this for initialization
	void Start()
	{
		// model.reels must already be built by WinPlanSlotMachine.Start when this runs.
		model = WinPlanSlotMachine.instance;

		int reelCount = symbolProvider.reelCount;
		reels = new ReelView[reelCount];
		for (int i = 0; i < reelCount; ++i)
		{
			GameObject newReelObject = new GameObject("Reel " + i);
			newReelObject.transform.parent = transform;
			newReelObject.transform.localPosition = Vector3.zero;
			newReelObject.transform.localScale = Vector3.one;
			newReelObject.AddComponent<ReelView>();
			ReelView reelScript = newReelObject.GetComponent<ReelView>();
			reelScript.Initialize(model.reels[i], this, OverrideSymbolLayer());
			reels[i] = reelScript;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public override Vector3 GetSymbolPosition(int reelId, int symbolSlot, float offset)
	{
		int visibleSymbols = SlotMachine.instance.symbolProvider.visibleSymbolsOnReel;
		// x is 53 + 174·reelId + reelId·padding + 87, so reel 2 with padding 0 is at 488. With 3
		// visible symbols and offset 0, slot 0 sits at y = -535 and slot 2 at -187, so higher
		// slots are higher on screen.
		return new Vector3(Constants.symbolScreenLeftPadding + Constants.symbolSize * reelId + reelId * padding + Constants.symbolSize / 2.0f, -Constants.symbolScreenTopPadding - (visibleSymbols - symbolSlot + offset - 0.5f) * Constants.symbolSize, 0);
	}

	public override string GetAnimationName(int reelId, int slot)
	{
		Symbol symbol = model.GetSymbol(reelId, slot);

		if (symbol == null)
		{
			return null;
		}

		// Before CustomAnimation, the plain name is returned without consulting any handler.
		if (WinPlanSlotMachine.instance.state < SlotMachineState.CustomAnimation)
		{
			return symbol.name;
		}
		string name = symbol.name;

		bool shouldPlayAnimation = true;

		foreach (CustomSymbolBehaviour animationHandler in SlotMachineView.instance.customSymbolAnimations)
		{
			// Every handler runs and may rename; any one returning false stops the "Anim" suffix.
			shouldPlayAnimation = animationHandler.OverrideSymbolAnimation(model, reelId, slot, symbol, ref name) && shouldPlayAnimation;
		}

		// "Anim" is added only from WinSteps on, for a visible slot that is winning, and only when
		// no handler returned false.
		if (WinPlanSlotMachine.instance.state >= SlotMachineState.WinSteps && slot < SlotMachine.instance.symbolProvider.visibleSymbolsOnReel && IsWinning(reelId, slot) && shouldPlayAnimation)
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
		// Each handler may then change the result in turn, and the last one to write it decides.
		bool isWinning = model.GlobalIsWinning(reelId, slot);

		foreach (CustomSymbolBehaviour animationHandler in SlotMachineView.instance.customSymbolAnimations)
		{
			animationHandler.OverrideIsWinning(model, reelId, slot, ref isWinning);
		}

		return isWinning;
	}

	public IEnumerator PreWinAnimations()
	{
		foreach (CustomSymbolBehaviour anim in SlotMachineView.instance.customSymbolAnimations)
		{
			// Every handler's pre-animation runs in parallel, and this waits until all of them
			// end.
			StartCoroutineParallel(anim.PlayPreAnimation(model, false));
		}
		yield return WaitForParallelCoroutines();
	}

	public override string OverrideSymbolLayer()
	{
		return "InfoSymbols";
	}
}
