/*
 * In the FeatureBegin state, pyramid symbols play PyramidFeature and false is returned. Other
 * cases keep their defaults, and the pre-animation is empty.
 */
using System.Collections;
using UnityEngine;

public class EOHPyramidView : CustomSymbolBehaviour
{
    public override bool OverrideSymbolAnimation(SlotMachineBase slotMachine, int reelId, int slot, Symbol symbol, ref string animationName)
    {
        if (SlotMachine.instance.state == SlotMachineState.FeatureBegin && symbol == EOHSymbol.pyramid)
        {
            animationName = "PyramidFeature";
            return false;
        }

        return true;
    }

    public override IEnumerator PlayPreAnimation(SlotMachineBase slotMachine, bool skipToEnd = false)
    {
        yield break;
    }
}
