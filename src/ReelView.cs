/*
 * Renders one reel. Initialize links the view to its Reel model and builds visibleSymbols + 1
 * symbol objects, one red glow frame per visible slot and one wide red frame. Each UpdateSymbols
 * call places the symbols by the reel's slot offset and plays the animation the machine view
 * picks, except for slots still covered by the snapshot that FreezeVisibleSymbols took. That
 * snapshot shrinks as the diff passed to UpdateSymbols counts down diffBeforeClearFrozen, and
 * ClearFrozenSymbols drops it at once. Red glow, darkness tinting and a debug click handler work
 * on the same per-slot arrays.
 */
using UnityEngine;
using System;

public class ReelView : MonoBehaviour
{
    private Reel reel;
    private GameObject[] symbols;
    private SpriteAnimationManager[] symbolAnimManagers;
    private SpriteRenderer[] symbolSpriteRenderers;
    private GameObject[] redFrames;
    private GameObject bigRedFrame;
    /// <summary>
    /// Snapshot of animation names per slot, with frozenSortOrders beside it, taken by
    /// FreezeVisibleSymbols and replayed by UpdateSymbols.
    /// </summary>
    private string[] frozenAnimations;
    private int[] frozenSortOrders;
    /// <summary>
    /// Remaining frozen distance; any value at or below 0 means nothing is frozen, and its floor
    /// sets how many slots still show the snapshot.
    /// </summary>
    private float diffBeforeClearFrozen = -1f;

    private SlotMachineViewBase slotMachineView;

    /// <summary>
    /// sortingLayer, when given, goes on symbols and frames alike; symbols get sorting order 0 and
    /// frames 10, so glows draw above the symbols in that layer.
    /// </summary>
    public void Initialize(Reel reel, SlotMachineViewBase slotMachineView, string sortingLayer = null)
    {
        this.reel = reel;
        reel.reelView = this;
        this.slotMachineView = slotMachineView;
        int visibleSymbols =
            SlotMachine.instance.symbolProvider.visibleSymbolsOnReel;
        // One entry beyond the visible slots holds the symbol scrolling into view; red frames
        // cover only visible slots.
        frozenAnimations = new string[visibleSymbols + 1];
        frozenSortOrders = new int[visibleSymbols + 1];
        symbols = new GameObject[visibleSymbols + 1];
        symbolAnimManagers = new SpriteAnimationManager[visibleSymbols + 1];
        symbolSpriteRenderers = new SpriteRenderer[visibleSymbols + 1];
        redFrames = new GameObject[visibleSymbols];

        Vector3 startPos = new Vector3(2, 2.5f, 0) * Constants.symbolSize;
        for (int j = 0; j < visibleSymbols + 1; j++)
        {
            GameObject anim = Instantiate(
                SlotMachineView.instance.symbolViewPrefab);
            anim.name = "Symbol " + j;
            anim.transform.parent = this.transform;
            anim.transform.localScale = Vector3.one;
            symbols[j] = anim;
            symbolAnimManagers[j] =
                anim.GetComponent<SpriteAnimationManager>();
            symbolSpriteRenderers[j] = anim.GetComponent<SpriteRenderer>();
            if (sortingLayer != null)
            {
                symbolSpriteRenderers[j].sortingLayerName = sortingLayer;
            }
            symbolSpriteRenderers[j].sortingOrder = 0;
            if (j < visibleSymbols)
            {
                GameObject redFrame =
                    Instantiate(
                        SlotMachineView.instance.symbolViewPrefab);
                // The glow animation is set up while the frame is still inactive; ShowRedGlow
                // activates and replays it.
                redFrame.GetComponent<SpriteAnimationManager>().Play("RedGlowAnim", false);
                redFrame.name = "Red frame " + j;
                redFrame.transform.parent = this.transform;
                redFrame.transform.localScale = Vector3.one;
                redFrame.SetActive(false);
                // Frames sit 87 units left of and 87 units above the symbol position.
                redFrame.transform.localPosition = slotMachineView.GetSymbolPosition(reel.reelId, j, 0) - new Vector3(87, -87, 0);
                redFrames[j] = redFrame;
                if (sortingLayer != null)
                {
                    redFrame.GetComponent<Renderer>().sortingLayerName = sortingLayer;
                }
                redFrame.GetComponent<Renderer>().sortingOrder = 10;
            }
        }

        GameObject wideRedFrame =
            Instantiate(SlotMachineView.instance.symbolViewPrefab);
        wideRedFrame.GetComponent<SpriteAnimationManager>().Play("RedGlowWideAnim", false);
        wideRedFrame.name = "Big Red frame";
        wideRedFrame.transform.parent = this.transform;
        wideRedFrame.transform.localScale = Vector3.one;
        wideRedFrame.SetActive(false);
        // The wide frame is anchored at slot 2, like the big frame graphics in LineView.
        wideRedFrame.transform.localPosition = slotMachineView.GetSymbolPosition(reel.reelId, 2, 0) - new Vector3(87, -87, 0);
        bigRedFrame = wideRedFrame;
        if (sortingLayer != null)
        {
            wideRedFrame.GetComponent<Renderer>().sortingLayerName = sortingLayer;
        }
        wideRedFrame.GetComponent<Renderer>().sortingOrder = 10;
    }

    public void HideRedGlow()
    {
        int visibleSymbols = SlotMachine.instance.symbolProvider.visibleSymbolsOnReel;
        bigRedFrame.SetActive(false);
        for (int i = 0; i < visibleSymbols; i++)
        {
            redFrames[i].SetActive(false);
        }
    }

    /// <summary>
    /// Clears all glows first so only slots GlobalIsRed reports now stay lit; every red expanding
    /// symbol on this reel shares the one wide frame.
    /// </summary>
    public void ShowRedGlow()
    {
        HideRedGlow();
        int visibleSymbols = SlotMachine.instance.symbolProvider.visibleSymbolsOnReel;
        for (int i = 0; i < visibleSymbols; i++)
        {
            Symbol symbol = SlotMachine.instance.GetSymbol(reel.reelId, i, false);
            if (SlotMachine.instance.GlobalIsRed(reel.reelId, i))
            {
                if (symbol.expandsVertically)
                {
                    bigRedFrame.SetActive(true);
                    bigRedFrame.
                    	GetComponent<SpriteAnimationManager>().
                        Play("RedGlowWideAnim", true);
                }
                else
                {
                    redFrames[i].SetActive(true);
                    redFrames[i].GetComponent<SpriteAnimationManager>().Play("RedGlowAnim", true);
                }
            }
        }
    }

    /// <summary>
    /// Worked example: after a freeze at slot offset 0 the distance is 4; a diff of 0.5 leaves 3.5,
    /// floor 3, so slots 0 to 3 show snapshot entry i. At 2.5 the floor is 2, slots 0 to 2 show
    /// entry i + 1, shifting the frozen images down one slot, and slot 3 shows the live animation.
    /// </summary>
    public void UpdateSymbols(float diff)
    {
        int visibleSymbols = SlotMachine.instance.symbolProvider.visibleSymbolsOnReel;
        // The countdown runs before the refresh check, so the frozen window keeps shrinking while
        // automatic refresh is disabled.
        diffBeforeClearFrozen -= diff;
        int diffInt = Mathf.FloorToInt(diffBeforeClearFrozen);
        // Once the distance reaches 0 it is pinned to -1 and diffInt to -1, so no slot uses the
        // snapshot.
        if (diffBeforeClearFrozen <= 0)
        {
            diffBeforeClearFrozen = -1f;
            diffInt = -1;
        }

        if (slotMachineView.automaticSymbolRefreshDisabled)
            return;

        for (int i = 0; i < visibleSymbols + 1; i++)
        {
            symbols[i].transform.localPosition = slotMachineView.GetSymbolPosition(
                reel.reelId, i, reel.symbolSlotOffset);
            if (i <= diffInt)
            {
                try
                {
                    // An index outside the snapshot arrays is caught and logged with i and
                    // diffInt, and the slot keeps its current look.
                    PlayAnimOnSymbol(i, frozenAnimations[i + 3 - diffInt]);
                    symbolSpriteRenderers[i].sortingOrder =
                        frozenSortOrders[i + 3 - diffInt];
                }
                catch (Exception)
                {
                    Debug.Log("i: " + i + " diff " + diffInt);
                }
            }
            else
            {
                var animName = slotMachineView.GetAnimationName(reel.reelId, i);
                // A null name leaves the slot's current animation and sort order unchanged.
                if (animName != null)
                {
                    PlayAnimOnSymbol(i, animName);
                    Symbol symbol = slotMachineView.model.GetSymbol(reel.reelId, i, false);
                    symbolSpriteRenderers[i].sortingOrder = symbol.sortOrder;
                }
            }

        }
    }

    public void PlayAnimOnSymbol(int slotId, string animationName)
    {
        symbolAnimManagers[slotId].Play(animationName, false);
    }

    public SpriteAnimation GetCurrentAnimationOnSymbol(int slot)
    {
        return symbolAnimManagers[slot].currentAnimation;
    }

    /// <summary>
    /// Darkness 0 gives full white and 1 gives half brightness (0.5 per channel); alpha stays 1.
    /// </summary>
    public void SetSymbolDarkness(int slot, float darkness)
    {
        float bnw = 1 - (darkness * 0.5f);
        symbolSpriteRenderers[slot].color = new Color(bnw, bnw, bnw, 1);
    }

    public void LerpSymbolDarkness(int slot, float darkness, float amount)
    {
        var spriteRend = symbolSpriteRenderers[slot];
        // Recovers the current darkness by inverting SetSymbolDarkness, e.g. a red channel of 0.75
        // gives 0.5.
        float beginDarkness = (1 - spriteRend.color.r) * 2;

        float newDarkness;
        // Moves darkness toward the target by at most amount per call and never past it.
        if (darkness > beginDarkness) // if we are going to lower brightness
        {
            // E.g. from 0.2 toward 1 with amount 0.3 gives 0.5; from 0.9 toward 1 it stops at 1.
            newDarkness = beginDarkness + amount;
            if (newDarkness > darkness) newDarkness = darkness; // clamp
        }
        else // if we are going to heigher brightness
        {
            newDarkness = beginDarkness - amount;
            if (newDarkness < darkness) newDarkness = darkness; // clamp
        }


        float bnw = 1 - (newDarkness * 0.5f);
        spriteRend.color = new Color(bnw, bnw, bnw, 1);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The debug click handler runs only when Startup is not shown, this view is the main
        // SlotMachineView, and debugMode is on.
        if (Startup.shown) return;

        if (slotMachineView != SlotMachineView.instance) return;

        if (!SlotMachine.instance.debugMode) return;

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Offsets of -0.5 and +0.5 give the top edge of slot 2 and the bottom edge of slot 0;
            // clicks outside that band are ignored.
            if (mousePos.y >
                slotMachineView.GetSymbolPosition(0, 2, -0.5f).y ||
                mousePos.y <
                slotMachineView.GetSymbolPosition(0, 0, 0.5f)
                               .y)
            {
                return;
            }
            RaycastHit2D rc = Physics2D.Raycast(mousePos, Vector2.zero);
            // Only the first four symbol objects are compared with the hit collider.
            for (int i = 0; i < 4; i++)
            {
                if (rc.collider != null && rc.collider.gameObject == symbols[i])
                {
                    // A click below the centre of slot 1 moves the reel by 1, otherwise by -1.
                    if (mousePos.y < slotMachineView.GetSymbolPosition(0, 1, 0).y)
                    {
                        SlotMachine.instance.DebugMoveReel(reel.reelId, 1);
                    }
                    else
                    {
                        SlotMachine.instance.DebugMoveReel(reel.reelId, -1);
                    }
                    break;
                }
            }
        }
    }

    public void ClearFrozenSymbols()
    {
        // -1 makes the next UpdateSymbols treat no slot as frozen.
        diffBeforeClearFrozen = -1;
    }

    /// <summary>
    /// The new distance is 4 minus the slot offset, shortened by 3 - maxFreezeSlots when
    /// maxFreezeSlots is 0 to 3, e.g. offset 0.25 and maxFreezeSlots 1 give 3.75 - 2 = 1.75.
    /// </summary>
    public void FreezeVisibleSymbols(int maxFreezeSlots = -1)
    {
        int diffInt = Mathf.FloorToInt(diffBeforeClearFrozen);
        // A floored distance of exactly 4 returns without taking a new snapshot.
        if (diffInt == 4) return;
        float diffNormal = diffBeforeClearFrozen;
        diffBeforeClearFrozen = 4 - reel.symbolSlotOffset;

        if (maxFreezeSlots >= 0 && maxFreezeSlots < 4)
        {
            diffBeforeClearFrozen -= 3 - maxFreezeSlots;
        }

        for (int i = 0;
             i <= SlotMachine.instance.symbolProvider.visibleSymbolsOnReel; i++)
        {
            // Slots still frozen keep their snapshot, shifted by 3 - diffInt as UpdateSymbols
            // shows it, so a repeat freeze continues from what is on screen; copying ascends and
            // its source index is never below i while diffInt is at most 3, so each source is read
            // before it is overwritten.
            if (i <= diffInt)
            {
                try
                {
                    frozenAnimations[i] = frozenAnimations[i + 3 - diffInt];
                    frozenSortOrders[i] = frozenSortOrders[i + 3 - diffInt];
                }
                catch(Exception)
                {
                    Debug.LogError("frozenanims i: " + i + " floored: " + diffInt + " normal: " + diffNormal);
                }
            }
            else
            {
                // Remaining slots, or all of them when diffInt is -1, take the live animation and
                // sort order.
                frozenAnimations[i] = slotMachineView.GetAnimationName(reel.reelId, i);
                frozenSortOrders[i] = slotMachineView.model.GetSymbol(reel.reelId, i, false).sortOrder;
            }

        }
    }
}
