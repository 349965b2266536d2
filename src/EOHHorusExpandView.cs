/*
 * Expands a Horus symbol to fill its whole reel. PlayPreAnimation finds the first Horus on each
 * reel and then waits for all started coroutines. With skipToEnd it marks the full reel as Horus
 * in winSymbols at once. Otherwise it runs a parallel coroutine that moves an opening Horus sprite
 * frame by frame and marks the reel when the animation reaches frame 8. The overrides change the
 * animation names and winning state of Horus cells.
 */
using System.Collections;
using UnityEngine;

public class EOHHorusExpandView : CustomSymbolBehaviour
{
    public override IEnumerator PlayPreAnimation(SlotMachineBase slotMachine, bool skipToEnd = false)
    {
        var symbolProvider = SlotMachine.instance.symbolProvider;
        for (int reelId = 0; reelId < symbolProvider.reelCount; reelId++)
        {
            for (int symbolSlot = 0; symbolSlot < symbolProvider.visibleSymbolsOnReel; symbolSlot++)
            {
                var symbol = slotMachine.GetSymbol(reelId, symbolSlot);
                if (symbol == EOHSymbol.horus)
                {
                    if (skipToEnd)
                    {
                        for (int x = 0; x < SlotMachine.instance.symbolProvider.visibleSymbolsOnReel; x++)
                            slotMachine.winSymbols[reelId, x] = EOHSymbol.horus;
                    }
                    else
                        StartCoroutineParallel(UpdateHorusAnimation(slotMachine, reelId, symbolSlot - 1));

                    // Only the first Horus on a reel is handled.
                    break;
                }
                
            }
        }

        yield return WaitForParallelCoroutines();
    }

    /// <summary>
    /// Rows are picked by 1 - slot, where slot is the Horus's visible slot minus one, so visible
    /// slots 0, 1 and 2 use rows 2, 1 and 0. Each row holds 9 per-frame offsets.
    /// </summary>
    private static int[,] framePositions = new int[,]{
            {86, 87, 89, 92, 95, 97, 99, 100, 100},     //top down 1/4
            {260, 252, 232, 203, 170, 137, 111, 100, 100}, //top down 2/4
            {434, 416, 368, 303, 232, 166, 119, 100, 100}, //top down 3/4
        };

    private IEnumerator UpdateHorusAnimation(SlotMachineBase slotMachine, int reelId, int slot)
    {
        var viewTransform = slotMachine.view.transform;
        var view = slotMachine.view;

        //spawn a horus with animation
        GameObject horusSprite = Instantiate(SlotMachineView.instance.symbolViewPrefab);
        horusSprite.transform.parent = viewTransform;
        horusSprite.transform.localScale = new Vector3(1, 1, 1);
        if (view.OverrideSymbolLayer() != null)
        {
            horusSprite.GetComponent<SpriteRenderer>().sortingLayerName = view.OverrideSymbolLayer();
        }
        horusSprite.GetComponent<SpriteRenderer>().sortingOrder = 5;
        horusSprite.transform.localPosition = view.GetSymbolPosition(reelId, slot, 0);

        var anim = horusSprite.GetComponent<SpriteAnimationManager>();
        anim.Play("HorusOpenAnim", false);

        while (true)
        {
            //Fix position:
            int frame = Mathf.Clamp(anim.currentAnimation.currentFrame + 1, 0, 8);
            // The position is taken one frame ahead and clamped to the 9 table columns. y starts
            // at the reel's top cell and moves down by the table value, measured relative to the
            // main view's first cell.
            if (frame < anim.currentAnimation.length)
            {
                horusSprite.transform.localPosition = view.GetSymbolPosition(reelId, 0, 0);
                horusSprite.transform.localPosition += new Vector3(0, -framePositions[1 - slot, frame] - 
                    SlotMachineView.instance.GetSymbolPosition(0, 0, 0).y, 0);
            }
            
            // Once the animation reaches frame 8, the whole reel is marked as Horus in winSymbols.
            if (anim.currentAnimation.currentFrame == 8)
            {
                for (int x = 0; x < SlotMachine.instance.symbolProvider.visibleSymbolsOnReel; x++)
                    slotMachine.winSymbols[reelId, x] = EOHSymbol.horus;
            }
            // The temporary sprite is destroyed when its animation stops.
            if (!anim.currentAnimation.isPlaying)
            {
                Destroy(horusSprite);
                break;
            }
            yield return null;
        }
    }

    public override bool OverrideSymbolAnimation(SlotMachineBase slotMachine, int reelId, int slot, Symbol symbol, ref string animationName)
    {
        // Default animations are kept until the Bell state.
        if (slotMachine.state < SlotMachineState.Bell)
            return true;

        if (slot == 3)
            return true;

        // From the Bell state on, a Horus in slot 0, 1 or 2 plays Horus3, Horus2 or Horus1, and
        // slot 3 keeps its default. True is returned in every case.
        if (symbol == EOHSymbol.horus)
        {
            animationName = "Horus" + (3 - slot);
        }
        return true;
    }

    public override void OverrideIsWinning(SlotMachineBase slotMachine, int reelId, int slot, ref bool winning)
    {
        //change animation only if symbol is not winning
        if (winning) return;
        // A non-winning Horus counts as winning when any other slot on its reel wins.
        var symbol = slotMachine.GetSymbol(reelId, slot);
        if (symbol == EOHSymbol.horus)
        {
            //if any other symbol is winning, set symbol as winning
            for (int i = 0; i < SlotMachine.instance.symbolProvider.visibleSymbolsOnReel; i++)
            {
                if (i != slot && slotMachine.GlobalIsWinning(reelId, i))
                {
                    winning = true; return;
                }
            }
        }
    }
}
