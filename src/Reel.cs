/*
 * ReelSpinController advances a reel's float symbol offset once per FixedUpdate: Normal
 * accelerates toward a target, passing it bounces down by reelSymbolSlidePassed and back up to the
 * target, then ends in Finished until ClearFinished returns it to Still. When two or more scatters
 * are showing, later reels get pushed back and run the teaser speed-up and slow-down states. Reel
 * owns the offset, keeps it within [0, symbolCount), maps it to symbols and passes each step's
 * change to its view. Offsets are persisted in PlayerPrefs.
 */
using UnityEngine;

public class ReelSpinController
{
    enum SpinState
    {
        Still,
        Normal,
        BouncingDown,
        BouncingUp,
        TeaserSpeedUp,
        TeaserSlowDown,
        Finished
    }
    SpinState state;

    protected Reel reel;
    protected ReelPadding padding;
    /// <summary>
    /// Offsets are in symbol units and, inside the controller, are not wrapped; the Reel wraps only
    /// its own copy.
    /// </summary>
    float startOffset;
    float currentOffset;
    float targetOffset;
    float currentSpeed;
    float startTime;
    float spinTime;

    bool stopSoundPlayed = false;

    bool isTeasing = false;

    public float diffUntilTargetOffset
    {
        get
        {
            return targetOffset - currentOffset;
        }
    }

    public bool isSpinning
    {
        get
        {
            return state != SpinState.Still;
        }
    }

    public bool isTruncating { get; private set; }

    public bool isBouncing
    {
        get
        {
            return state == SpinState.BouncingDown || state == SpinState.BouncingUp;
        }
    }

    public bool finished
    {
        get
        {
            return state == SpinState.Finished;
        }
    }

    protected int reelId
    {
        get
        {
            return reel.reelId;
        }
    }

    public void Initialize(Reel reel, ReelPadding padding)
    {
        this.reel = reel;
        this.padding = padding;
    }

    internal void StartSpin(ref float offset, float target)
    {
        this.stopSoundPlayed = false;
        this.targetOffset = target;

        // The reel starts padding symbols before the target, e.g. target 7 with padding 30 starts
        // at -23 and runs up to 7.
        this.startOffset = targetOffset - padding.GetPadding(reel);
        this.currentOffset = this.startOffset;
        currentSpeed = Constants.reelStartSpeed;

        offset = startOffset;
        state = SpinState.Normal;
        isTruncating = false;
        isTeasing = false;
        startTime = Time.time;
    }

    public bool Truncate()
    {
        // Allowed only once per spin and only from Normal or a teaser state; bounces cannot be cut
        // short.
        if (!isSpinning || (state != SpinState.Normal && state != SpinState.TeaserSpeedUp && state != SpinState.TeaserSlowDown) ||
            isTruncating)
            return false;

        state = SpinState.Normal;
        isTruncating = true;
        return true;
    }

    public void CalculateTruncateOffset(ref float reelOffset)
    {
        // Skips ahead so at most 4 + reelId symbols, plus the current fraction, are left, e.g.
        // target 20, reel 2 and fraction 0.5 gives 14.5.
        if (currentOffset < targetOffset - 4 - reelId + reel.symbolSlotOffset)
            currentOffset = targetOffset - 4 - reelId + reel.symbolSlotOffset;
        reelOffset = currentOffset;
    }

    public void Tease(ref float reelOffset)
    {
        // Reels one, two and three counted from firstReelToTease move back 14, 23 and 33 symbols,
        // which lengthens their spin; other reels get 0.
        int reelNumber = reelId - SlotMachine.instance.firstReelToTease + 1;
        float reelDistanceInSymbols = 0;
        if (reelNumber == 1)
            reelDistanceInSymbols = 14f;
        else if (reelNumber == 2)
            reelDistanceInSymbols = 23f;
        else if (reelNumber == 3)
            reelDistanceInSymbols = 33f;

        currentOffset -= reelDistanceInSymbols;
        reelOffset = currentOffset;
    }

    public float UpdateSpin(ref float reelOffset)
    {
        if (!isSpinning)
            return 0;

        if (reel.slotMachine == SlotMachine.instance)
        {
            // Pushes the reel back once per spin, and not while truncating.
            if (state == SpinState.Normal && SlotMachine.instance.scatterCount >= 2 && !isTeasing && !isTruncating)
            {
                reel.Tease();
                isTeasing = true;
            }

            // The teaser speed-up starts only after the previous reel is bouncing or stopped,
            // which staggers the reels.
            if (state == SpinState.Normal && SlotMachine.instance.scatterCount >= 2 && !isTruncating && SlotMachine.instance.reels[reelId - 1].isAfterBounce)
                state = SpinState.TeaserSpeedUp;

        }
        float previousOffset = currentOffset;
        if (state == SpinState.TeaserSpeedUp)
        {
            currentOffset += currentSpeed;
            currentSpeed *= Constants.reelTeasingSpeedUpRate;
            if (currentSpeed > Constants.reelTeasingMaxSpeed)
            {
                currentSpeed = Constants.reelTeasingMaxSpeed;
                // Slowing starts only once top speed is reached and no more than
                // reelStartSlowingSymbolCount symbols remain.
                if (diffUntilTargetOffset <= Constants.reelStartSlowingSymbolCount)
                    state = SpinState.TeaserSlowDown;
            }
        }
        else if (state == SpinState.TeaserSlowDown)
        {
            currentOffset += currentSpeed;
            currentSpeed /= Constants.reelTeasingSlowDownRate;

            if (currentSpeed < Constants.reelTeasingMinSpeed)
                currentSpeed = Constants.reelTeasingMinSpeed;
        }
        else if (state == SpinState.Normal)
        {
            currentOffset += currentSpeed;
            currentSpeed *= Constants.reelSpeedUpRate;
            if (currentSpeed > Constants.reelMaxSpeed)
                currentSpeed = Constants.reelMaxSpeed;
        }
        else if (state == SpinState.BouncingDown)
        {
            currentOffset += currentSpeed;
            currentSpeed /= Constants.reelBounceDownSlowDownRate;
            if (currentSpeed < Constants.reelMinimumBounceDownSpeed)
                currentSpeed = Constants.reelMinimumBounceDownSpeed;

            // The stop event fires 0.1 symbol before the bounce peak and once per spin, guarded by
            // stopSoundPlayed.
            if (currentOffset > targetOffset + Constants.reelSymbolSlidePassed - 0.1f && !stopSoundPlayed)
            {
                reel.ReelWillStop();
                stopSoundPlayed = true;
            }

            if (currentOffset > targetOffset + Constants.reelSymbolSlidePassed)
            {
                currentOffset = targetOffset + Constants.reelSymbolSlidePassed;
                state = SpinState.BouncingUp;
                currentSpeed = Constants.reelBounceUpSpeed;

                if (reel.reelId == 4)
                    Sounds.instance.StopRandomReel();
            }
        }
        else if (state == SpinState.BouncingUp)
        {
            currentOffset -= currentSpeed;
            currentSpeed /= Constants.reelBounceUpSlowDownRate;
            if (currentOffset < targetOffset)
            {
                spinTime = Time.time - startTime;
                currentOffset = targetOffset;
                isTruncating = false;
                state = SpinState.Finished;

                if (reelId == 2)
                    WinCounter.HideMeterPaid();
            }
        }

        // Passing the target in any forward state clamps to it and starts the bounce.
        if (state == SpinState.Normal || state == SpinState.TeaserSlowDown || state == SpinState.TeaserSpeedUp)
        {
            if (currentOffset > targetOffset)
            {
                currentOffset = targetOffset;
                state = SpinState.BouncingDown;
                currentSpeed = Constants.reelBounceDownSpeed;
            }
        }

        reelOffset = currentOffset;
        // The change in this step lets the view scroll by the same amount.
        return currentOffset - previousOffset;
    }

    internal void ClearFinished()
    {
        this.state = SpinState.Still;
        this.isTruncating = false;
        this.isTeasing = false;
        this.stopSoundPlayed = false;
    }

    public void OnGUI()
    {
    }
}

public class Reel : MonoBehaviour
{
    /// <summary>
    /// Wrapped into [0, symbolCount) by Initialize, e.g. 18 on a 20-symbol reel.
    /// </summary>
    protected float offset = -2;
    protected float nextOffset;
    
    public int symbolCount
    {
        get
        {
            return SlotMachine.instance.symbolProvider.SymbolCountOnReel(reelId);
        }
    }

    public int reelId { get; private set; }

    private ReelSpinController spinController;
    public ReelView reelView;
    public SlotMachineBase slotMachine;

    public float symbolSlotOffset
    {
        get
        {
            // The fractional part, e.g. 0.25 for an offset of 5.25.
            return offset - Mathf.Floor(offset);
        }
    }

    public void Initialize(int reelId, SlotMachineBase slotMachine)
    {
        this.reelId = reelId;
        this.slotMachine = slotMachine;
        NormalizeOffset(ref offset);

        this.spinController = new ReelSpinController();
        this.spinController.Initialize(this, SlotMachine.instance.CreateReelPadding());
    }

    public Symbol GetSymbolInSlot(int slotId)
    {
        return GetSymbolInSlotWithOffset(slotId, offset);
    }

    private Symbol GetSymbolInSlotWithOffset(int slotId, float offset)
    {
        // Slots count the opposite way to the offset. E.g. offset 3.6, 20 symbols, slot 1: -3 - 1
        // = -4, and C# % keeps the sign, so adding the count gives 16.
        int index = (-Mathf.FloorToInt(offset) - slotId) % symbolCount;
        if (index < 0)
            index += symbolCount;

        return SlotMachine.instance.symbolProvider.SymbolOnReel(reelId, index);
    }

    public void CalculateNextOffset()
    {
        // Whole numbers only, so a stopped reel lines up on symbol boundaries.
        nextOffset = UnityEngine.Random.Range(0, symbolCount);
    }

    public void Randomize()
    {
        offset = UnityEngine.Random.Range(0, symbolCount);
        nextOffset = UnityEngine.Random.Range(0, symbolCount);
    }

    public void Spin()
    {
        spinController.StartSpin(ref offset, nextOffset);
    }

    public void Truncate()
    {
        if (spinController.Truncate())
        {
            // Whole symbols still to pass before the target.
            int freeSlots = Mathf.FloorToInt(spinController.diffUntilTargetOffset);
            this.reelView.FreezeVisibleSymbols(freeSlots);
            spinController.CalculateTruncateOffset(ref offset);
            NormalizeOffset(ref offset);
        }
    }

    public void Tease()
    {
        reelView.FreezeVisibleSymbols(-1);
        spinController.Tease(ref offset);
        NormalizeOffset(ref offset);
    }

    public void ReelWillStop()
    {
        if (this.slotMachine == SlotMachine.instance)
            Sounds.instance.PlayReelStop(reelId);

        // Checks each visible slot as the reel comes to rest and reports scatters and wilds to the
        // slot machine.
        for (int i = 0; i < SlotMachine.instance.symbolProvider.visibleSymbolsOnReel; ++i)
        {
            if (this.GetSymbolInSlot(i).isScatter)
            {
                slotMachine.OnScatterAppeared(reelId, i);
            }
            if (this.GetSymbolInSlot(i).isWild)
            {
                slotMachine.OnWildAppeared(reelId, i);
            }
            
        }
    }

    public bool isInterrupting
    {
        get
        {
            return this.spinController.isTruncating;
        }
    }

    public bool isSpinning
    {
        get
        {
            return spinController.isSpinning;
        }
    }

    public bool finished
    {
        get
        {
            return spinController.finished;
        }
    }

    public bool isAfterBounce
    {
        get
        {
            return spinController.isBouncing || spinController.finished;
        }
    }
	void Start ()
    {
        
	}

	void Update ()
    {
    }

    void FixedUpdate()
    {
        float relativeOffsetChange = spinController.UpdateSpin(ref offset);
        reelView.UpdateSymbols(relativeOffsetChange);
        NormalizeOffset(ref offset);
    }

    /// <summary>
    /// E.g. with 20 symbols -2 becomes 18 and 45.5 becomes 5.5.
    /// </summary>
    void NormalizeOffset(ref float offset)
    {
        float count = symbolCount;
        offset = offset - Mathf.FloorToInt(offset / count) * count;
    }

    internal void Reset()
    {
        offset = -2;
        NormalizeOffset(ref offset);
    }

    internal void ClearFinished()
    {
        spinController.ClearFinished();
    }

    internal void DebugSetOffset(float offset)
    {
        this.offset = offset;
    }

    internal float DebugMove(float offset)
    {
        this.offset += offset;

        return this.offset;
    }

    internal void DebugSpin()
    {
        // Uses the current offset as the target, so the reel spins through its padding and lands
        // where it began.
        spinController.StartSpin(ref offset, offset);
    }

    internal void SaveState()
    {
        // Separate key formulas for offset and nextOffset, derived from the reel id; LoadState
        // reads the same keys.
        PlayerPrefs.SetFloat("r" + (103 + reelId * 3), offset);
        PlayerPrefs.SetFloat("r" + (78 + reelId * 4), nextOffset);
    }

    internal void LoadState()
    {
        offset = PlayerPrefs.GetFloat("r" + (103 + reelId * 3));
        nextOffset = PlayerPrefs.GetFloat("r" + (78 + reelId * 4));
    }

    private void OnGUI()
    {
        spinController.OnGUI();
    }
}
