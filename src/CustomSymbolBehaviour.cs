/*
 * Base for symbol behaviours that register with SlotMachineView.instance on Start and may rename
 * animations, alter winning state or run a pre-animation coroutine.
 */
using UnityEngine;
using System.Collections;

public abstract class CustomSymbolBehaviour : ParallelMonoBehaviour
{
    private void Start()
    {
        SlotMachineView.instance.customSymbolAnimations.Add(this);
    }

    /// <summary>
    /// The default keeps the animation name and returns true.
    /// </summary>
    public virtual bool OverrideSymbolAnimation(SlotMachineBase slotMachine, int reelId, int slot, Symbol symbol, ref string animationName)
    {
        return true;
    }

    public abstract IEnumerator PlayPreAnimation(SlotMachineBase slotMachine, bool skipToEnd = false);

    public virtual void OverrideIsWinning(SlotMachineBase slotMachine, int reelId, int slot, ref bool winning)
    {
        return;
    }
}
