/*
 * Runs a red/black double-or-nothing game on top of the slot machine. StartGamble activates the
 * panel and runs SlideIn, which hides the pay table, lines and frame labels, slides the panel in
 * and calls StartRound to draw a hidden suit. Guess, from the buttons or the R/B keys, locks input
 * and runs GuessEx, which flips the big card, records the suit in the history strip and branches
 * to GambleWin or GambleLost. A win doubles the total and either starts the next round or, after
 * the fifth win, pays out through FinalWin; a loss zeroes the total and slides out. The 16-card
 * history and the current round are persisted through SaveState and LoadState.
 */
using System;
using System.Collections;
using UnityEngine;
public class Gamble : MonoBehaviour
{
    /// <summary>
    /// Both slide coroutines scale this by Time.deltaTime, so covering the 1200 units to
    /// slidOutPosX takes about 0.6 seconds.
    /// </summary>
    const float slideInSpeed = 2000f;
    const float slidOutPosX = 1200f;
    [HideInInspector]
    public Sprite black_up;
    [HideInInspector]
    public Sprite black_down;
    [HideInInspector]
    public Sprite red_up;
    [HideInInspector]
    public Sprite red_down;
    public Button blackButton;
    public Button redButton;
	/// <summary>
	/// Set in Awake and read through the static instance property; a second instance replaces the
	/// first after logging a message.
	/// </summary>
	private static Gamble _instance;
    /// <summary>
    /// Indexed by the suit number 0..3 drawn in StartRound; the short names prefix the big card's
    /// flip animation, e.g. "H" + "Flip".
    /// </summary>
    string[] cardNames = new string[] {
        "C", // Treff 0
        "D", // Ruten 1
        "H", // Herz 2
        "S" }; // Pik 3
    string[] cardNamesLong = new string[] {
        "club", // Treff 0
        "diamond", // Ruten 1
        "heart", // Herz 2
        "spade" }; // Pik 3
    bool[] cardIsRed = new bool[] {
        false, // Treff 0
        true, // Ruten 1
        true, // Herz 2
        false }; // Pik 3
    public SpriteAnimationManager bigCard;

    public GameObject smallCard;
    public Vector3 firstHistoryCardPosition = new Vector3(-250, 0, 0);
    public float historyCardsSpacing = 32;

    /// <summary>
    /// Newest card at index 0. Values 0..3 are suits and -1 shows the unrevealed frame 4;
    /// RefreshHistory skips -2 entirely.
    /// </summary>
    int[] history = new int[16];
    SpriteAnimation[] historyCards = new SpriteAnimation[16];
    /// <summary>
    /// Horizontal scroll of the history strip in card slots, animated from -1 up to 0 after a win
    /// and 0 otherwise.
    /// </summary>
    float offset = 0;

    /// <summary>
    /// True only between StartRound and the next accepted guess, so key repeats and clicks during
    /// flips or slides are ignored.
    /// </summary>
    bool canGuess;
    int currentRound = 0;
    public TextLabel toWinRight;
    public TextLabel toWinLeft;
    float toWin;
    
    public static Gamble instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        // The whole hierarchy is made active and then only the root is hidden, so children stay
        // active and reappear whenever StartGamble or LoadState activates the root.
        gameObject.SetActiveRecursively(true);
        if (_instance != null)
            Debug.Log("Create only one of this script!!!");
        _instance = this;

        gameObject.SetActive(false);

        // Every slot starts as an unrevealed card.
        for (int i = 0; i < 16; ++i)
            history[i] = -1;
    }

    public bool gambleInProgress
    {
        get
        {
            // SaveState uses this to decide whether a round number should be stored.
            return this.gameObject.activeSelf;
        }
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.R))
        {
            this.Guess(true);
        }
        if(Input.GetKeyDown(KeyCode.B))
        {
            this.Guess(false);
        }

    }
    public void StartGamble()
    {
        this.gameObject.SetActive(true);

        currentRound = 0;

        StartCoroutine(SlideIn());
    }

    /// <summary>
    /// The chosen colour gets its pressed sprite as both its on and lit image; passing false for
    /// both shows both buttons unpressed.
    /// </summary>
    private void SetButtonStates(bool red, bool black)
    {
        if (red)
        {
            this.redButton.sprOn = this.red_down;
            this.redButton.sprLit = this.red_down;
        }
        else
        {
            this.redButton.sprOn = this.red_up;
            this.redButton.sprLit = this.red_up;
        }

        if (black)
        {
            this.blackButton.sprOn = this.black_down;
            this.blackButton.sprLit = this.black_down;
        }
        else
        {
            this.blackButton.sprOn = this.black_up;
            this.blackButton.sprLit = this.black_up;
        }

        this.redButton.OnReleased();
        this.blackButton.OnReleased();
    }

    IEnumerator SlideIn()
    {
        SetButtonStates(false, false);

        yield return null;

        if (PayTable.instance.isShown)
            yield return PayTable.instance.HidePayTable();

        UIManager.instance.UIManagerState = UIManager.UIManagerStates.GambleStart;

        LineManager.instance.gameObject.SetActive(false);
        for (int i = 0; i < 5; ++i)
        {
            LabelManager.instance.FrameLabels[i].gameObject.SetActive(false);
        }

        // On a repeat gamble the last revealed card moves along one slot so index 0 becomes a
        // fresh unrevealed card; on the first gamble it is already -1 and no shift happens.
        if (history[0] != -1)
            AddNewHistoryCard();
        RefreshHistory();

        Sounds.instance.Play(Sounds.eSounds.GambleStart);

        // E.g. at a deltaTime of 0.016 each frame moves 32 units, about 38 frames; the last step
        // can overshoot below zero, so the position is snapped to 0 afterwards.
        float posX = slidOutPosX;
        while (posX > 0)
        {
            transform.localPosition = new Vector3(posX, 0, 0);
            yield return null;
            posX = posX - Time.deltaTime * slideInSpeed;
        }

        transform.localPosition = new Vector3(0, 0, 0);

        StartRound();

        UIManager.instance.UIManagerState = UIManager.UIManagerStates.GambleWaiting;
    }

    /// <summary>
    /// FinalWin passes true because deactivating this object would stop coroutines running on it,
    /// including FinalWin while it waits on this one.
    /// </summary>
    public IEnumerator SlideOut(bool dontDeactivateObject = false)
    {
        UIManager.instance.UIManagerState = UIManager.UIManagerStates.GambleExit;
        canGuess = false;

        Sounds.instance.Stop(Sounds.eSounds.GambleLoop);
        Sounds.instance.Play(Sounds.eSounds.GambleStart);

        float posX = 0;
        while (posX < slidOutPosX)
        {
            transform.localPosition = new Vector3(posX, 0, 0);
            yield return null;
            posX = posX + Time.deltaTime * slideInSpeed;
        }

        transform.localPosition = new Vector3(slidOutPosX, 0, 0);
        if (!dontDeactivateObject)
            gameObject.SetActive(false);

        LineManager.instance.gameObject.SetActive(true);
        for (int i = 0; i < 5; ++i)
        {
            LabelManager.instance.FrameLabels[i].gameObject.SetActive(true);
        }

        UIManager.instance.UIManagerState = UIManager.UIManagerStates.Idle;

        // Saved after the state returns to Idle and the object is hidden, so SaveState deletes the
        // round key and a restart does not reopen the gamble.
        Persistence.SaveState(false);
    }

    int nextCard;
    public TextLabel debugNextCard;

    void StartRound()
    {
        SetButtonStates(false, false);

        Sounds.instance.Play(Sounds.eSounds.GambleLoop, true);

        // Uniform over four suits, two of them red, so each colour has an even chance.
        nextCard = UnityEngine.Random.Range(0, 4);

        if (SlotMachine.instance.debugMode)
            this.debugNextCard.textRaw = cardNamesLong[nextCard];

        LabelManager.OnGambleRound(currentRound + 1);

        // E.g. a total win of 5 shows 10.00 on both labels, the amount a correct guess reaches
        // through DoubleTotalWin.
        toWin = SlotMachine.instance.totalWin * 2;

        this.toWinLeft.textRaw = StringHelpers.ToStringF2(toWin);
        this.toWinRight.textRaw = StringHelpers.ToStringF2(toWin);

        this.bigCard.Play("Back");

        canGuess = true;

        // Saving here lets LoadState reopen the gamble at this round after a restart.
        Persistence.SaveState(false);
    }

    public void Guess(bool red)
    {
        if (!canGuess)
            return;

        SetButtonStates(red, !red);

        this.debugNextCard.textRaw = string.Empty;

        Sounds.instance.Stop(Sounds.eSounds.GambleLoop);

        // Cleared before the coroutine starts, so a second press in the same frame returns early
        // at the guard.
        canGuess = false;
        
        StartCoroutine(GuessEx(red));

        LabelManager.ClearMessages();
    }

    IEnumerator GuessEx(bool red)
    {
        if (PayTable.instance.isShown)
            yield return PayTable.instance.HidePayTable();

        // Each animation is waited out before the next step; the suit is written to history[0]
        // just before its face is flipped.
        this.bigCard.Play("BackFlip");
        while (this.bigCard.currentAnimation.isPlaying)
            yield return null;

        SetFirstHistoryCard(nextCard);
        this.bigCard.Play(cardNames[nextCard] + "Flip");
        while (this.bigCard.currentAnimation.isPlaying)
            yield return null;

        // E.g. nextCard 2, the heart, is red, so guessing red wins and guessing black loses.
        if (red == cardIsRed[nextCard])
        {
            this.StartCoroutine(GambleWin());
        }
        else
        {
            this.StartCoroutine(GambleLost());
        }
    }

    IEnumerator GambleLost()
    {
        // The total is reset before the one-second pause, so the loss is settled even while the
        // panel is still showing.
        SlotMachine.instance.StopWinCelebration(false);
        SlotMachine.instance.ResetTotalWin();
        SlotMachine.instance.OnGambleEnded();
        yield return new WaitForSeconds(1);
        LabelManager.OnGambleEnd();

        if (PayTable.instance.isShown)
            yield return PayTable.instance.HidePayTable();

        StartCoroutine(SlideOut());
    }

    IEnumerator GambleWin()
    {
        LabelManager.OnGambleWon ();
        SlotMachine.instance.DoubleTotalWin();

        // The sound is chosen by offset from GambleWon, so rounds 0..4 use five consecutive enum
        // entries.
        Sounds.instance.Play((Sounds.eSounds)((int)Sounds.eSounds.GambleWon + currentRound));

        // The fifth win ends the gamble, giving at most five doublings, e.g. 1 becomes 32.
        if (currentRound == 4)
        {
            this.StartCoroutine(FinalWin());
        }
        else
        {
            AddNewHistoryCard();

            // Cards are drawn at slot i + offset, so moving offset from -1 to 0 over about one
            // second slides the whole strip right by one spacing.
            offset = -1;
            while (offset < 0)
            {
                RefreshHistory();

                yield return null;

                offset = offset + Time.deltaTime;
            }
            offset = 0;
            RefreshHistory();

            // The round counter advances only after the scroll finishes.
            currentRound++;
            StartRound();
        }
    }

	IEnumerator FinalWin()
    {
        yield return new WaitForSeconds(1);
        SlotMachine.instance.OnGambleEnded();

		yield return StartCoroutine (SlideOut(true));
        gameObject.SetActive(false);

        SlotMachine.instance.OnTakeWin();
    }

    /// <summary>
    /// Creates card objects on first use and places card i at firstHistoryCardPosition.x +
    /// historyCardsSpacing * (i + offset), e.g. -250 + 32 * 3 = -154 for slot 3 at rest.
    /// </summary>
    void RefreshHistory()
    {
        for (int i = 0; i < 16; ++i)
        {
            if (history[i] == -2)
                continue;

            if (historyCards[i] == null)
            {
                GameObject obj = Instantiate(smallCard);
                obj.transform.parent = transform;
                historyCards[i] = obj.GetComponent<SpriteAnimation>();
            }

            if (history[i] == -1)
                historyCards[i].SelectFrame(4);
            else
                historyCards[i].SelectFrame(history[i]);
            historyCards[i].transform.localPosition = firstHistoryCardPosition + new Vector3(historyCardsSpacing * (i + offset), 0, 0);

            // E.g. at offset -0.25 card 0 sits at -0.25, so a quarter of it is clipped on the
            // left; at offset -0.5 card 15 sits at 14.5 and half of it is clipped on the right.
            if (i + offset < 0)
            {
                historyCards[i].GetComponent<Renderer>().material.SetFloat("_ClipLeft", -offset);
            }
            else if (i + offset > 14)
            {
                historyCards[i].GetComponent<Renderer>().material.SetFloat("_ClipRight", 1 + offset);
            }
            else
            {
                historyCards[i].GetComponent<Renderer>().material.SetFloat("_ClipLeft", 0);
                historyCards[i].GetComponent<Renderer>().material.SetFloat("_ClipRight", 0);
            }

            // Fades the right end: alpha is 1 up to slot 11, 0.5 at slot 13 and 0 at slot 15.
            historyCards[i].GetComponent<Renderer>().material.color = new Color(1, 1, 1, Mathf.Clamp01(1 - ((i + offset - 11) / 4f)));
        }
    }

    void AddNewHistoryCard()
    {
        // Copies downward from 14 so no entry is overwritten before it is moved; the card at 15 is
        // dropped.
        for (int i = 14; i >= 0; --i)
        {
            history[i + 1] = history[i];
        }
        history[0] = -1;

        RefreshHistory();
    }

    void SetFirstHistoryCard(int card)
    {
        history[0] = card;

        RefreshHistory();
    }

    public void SaveState()
    {
        // One key per slot, derived from the slot index; LoadState uses the same formula.
        for (int i = 0; i < 16; ++i)
            PlayerPrefs.SetInt("h" + (97 + i * 2), history[i]);

        // The round is kept only while the panel is active; deleting it otherwise stops LoadState
        // from reopening the gamble.
        if (gambleInProgress)
            PlayerPrefs.SetInt("oC", currentRound);
        else
            PlayerPrefs.DeleteKey("oC");
    }

    public void LoadState()
    {
        // Missing keys default to -1, an unrevealed card.
        for (int i = 0; i < 16; ++i)
            history[i] = PlayerPrefs.GetInt("h" + (97 + i * 2), -1);

        // SlideIn, unlike StartGamble, leaves currentRound alone, so the restored round is the one
        // that resumes.
        if (PlayerPrefs.HasKey("oC"))
        {
            currentRound = PlayerPrefs.GetInt("oC");
            gameObject.SetActive(true);
            StartCoroutine(SlideIn());
        }
    }
}
