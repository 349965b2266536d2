/*
 * Routes single-pointer presses on on-screen buttons to slot machine, gamble, pay table, language
 * and debug actions. Update raycasts the pointer, remembers the pressed Button in pushedButton,
 * and drops the press if the pointer slides off the button. On release it plays a sound and runs
 * exactly one handler. Most handlers forward to the SlotMachine, Gamble, PayTable and Persistence
 * singletons. Other code reaches this object through the static instance set in Awake, for example
 * to call RefreshLanguage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ButtonManager : MonoBehaviour
{
    public Button btnAuto;
    public Button btnBlack;
    public List<Button> btnLanguage;

    public Button btnInfo;
    public Button btnCancel;
    public Button btnChangeBet;
    public Button btnChangeLines;

    public Button btnGambleBlack;
    public Button btnGambleRed;
    public Button btnRed;

    public Button btnStart;
    public Button btnStop;
    public Button btnStopAuto;
    public Button btnTakeWin;

    public Button btnDebugOn;
    public Button btnDebugOff;

    public Button btnGambleUIBlack;
    public Button btnGambleUIRed;

    /// <summary>
    /// The button under the pointer since the press began, or null when no press is in progress. It
    /// is cleared after every release so a later frame cannot act on it again.
    /// </summary>
    Button pushedButton;

    internal static ButtonManager instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Touches arrive as mouse input, so the mouse-based checks in Update also work on touch
        // screens. Multitouch is off, so only one touch drives them.
        Input.simulateMouseWithTouches = true;
        Input.multiTouchEnabled = false;

        btnDebugOn.gameObject.SetActive(false);
    }

    void Update()
    {
        if (Startup.shown)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            // The ray has zero direction, so it only tests what lies under the pointer's world
            // position. The mask 1 << 8 limits it to colliders on layer 8.
            var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, Mathf.Infinity, 1 << 8);
            if (hit.collider != null)
            {
                pushedButton = hit.collider.GetComponent<Button>();
                pushedButton.OnPushed();
            }
        }
        else if (pushedButton != null)
        {
            //still pressing
            var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, Mathf.Infinity, 1 << 8);
            // Sliding onto another button, or off every button, releases the pressed one without
            // running its action. A press therefore only counts if it ends on the button where it
            // started.
            if (hit.collider != null)
            {
                if (pushedButton != hit.collider.GetComponent<Button>())
                {
                    pushedButton.OnReleased();
                    pushedButton = null;
                }
            }
            else
            {
                pushedButton.OnReleased();
                pushedButton = null;
            }
        }

        // The drag check above runs earlier in the same frame, so a release after sliding off
        // finds pushedButton null and does nothing.
        if (Input.GetMouseButtonUp(0) && pushedButton != null)
        {
            //released
            if (pushedButton == btnCancel && PayTable.instance.isShown)
            {
                pushedButton.OnReleased();
                pushedButton = null;
                return;
            }

            // A disabled Start plays the error sound only when credits fall short of the bet by
            // more than 0.005. For example, credits 0.40 and bet 1.00 give -0.60, which sounds,
            // while credits equal to the bet give 0, which stays silent.
            if (pushedButton == btnStart && pushedButton.isDisabled)
                if (SlotMachine.instance.credits - SlotMachine.instance.bet < -0.005f)
                    Sounds.instance.Play(Sounds.eSounds.Error);


            if (pushedButton.isDisabled)
            {
                pushedButton.OnReleased();
                pushedButton = null;
                return;
            }

            // Info has its own sound, and Start, Stop, Take Win, Change Bet, Change Lines and Stop
            // Auto play none here. Every other button plays the generic click.
            if (pushedButton == btnInfo)
                Sounds.instance.Play(Sounds.eSounds.InfoButton);
            else if (pushedButton != btnStart
                && pushedButton != btnStop
                && pushedButton != btnTakeWin
                && pushedButton != btnChangeBet
                && pushedButton != btnChangeLines
                && pushedButton != btnStopAuto)
                Sounds.instance.Play(Sounds.eSounds.Button);

            if (pushedButton == btnAuto)
                OnBtnAuto();
            else if (pushedButton == btnBlack || pushedButton == btnGambleUIBlack)
                OnBtnBlack();
            else if (btnLanguage.Contains(pushedButton))
                OnBtnLanguage();
            else if (pushedButton == btnInfo)
                OnBtnInfo();
            else if (pushedButton == btnCancel)
                OnBtnCancel();
            else if (pushedButton == btnChangeBet)
                OnBtnChangeBet();
            else if (pushedButton == btnChangeLines)
                OnBtnChangeLines();
            else if (pushedButton == btnGambleBlack)
                OnBtnGambleBlack();
            else if (pushedButton == btnGambleRed)
                OnBtnGambleRed();
            else if (pushedButton == btnRed || pushedButton == btnGambleUIRed)
                OnBtnRed();
            else if (pushedButton == btnStart)
                OnBtnStart();
            else if (pushedButton == btnStop)
                OnBtnStop();
            else if (pushedButton == btnStopAuto)
                OnBtnStopAuto();
            else if (pushedButton == btnTakeWin)
                OnBtnTakeWin();
            else if (pushedButton == btnDebugOn)
                OnBtnDebug(false);
            else if (pushedButton == btnDebugOff)
                OnBtnDebug(true);

            pushedButton.OnReleased();
            pushedButton = null;
        }
    }

    /// <summary>
    /// btnDebugOn is shown only while debug mode is on and btnDebugOff only while it is off, so
    /// pressing the visible one flips the mode.
    /// </summary>
    void OnBtnDebug(bool debugMode)
    {
        SlotMachine.instance.debugMode = debugMode;
        btnDebugOn.gameObject.SetActive(debugMode);
        btnDebugOff.gameObject.SetActive(!debugMode);
    }

    void OnBtnAuto()
    {
        if (PayTable.instance.isShown)
        {
            PayTable.instance.HidePayTable();
            return;
        }

        SlotMachine.instance.AddAutoSpin();
    }

    void OnBtnBlack()
    {
        Gamble.instance.Guess(false);
    }

    void OnBtnLanguage()
    {
        // The index flips between 0 and 1, so exactly two languages are assumed: 0 becomes 1 and 1
        // becomes 0.
        Localization.currentLanguage = 1 - Localization.currentLanguage;
        RefreshLanguage();
    }

    internal void RefreshLanguage()
    {
        LabelManager.instance.RefreshAllLabels();
        // Only the button for the current language stays active, and that button is handed to
        // UIManager. btnLanguage needs at least two entries, indexed by language.
        for (int i = 0; i < 2; i++)
            btnLanguage[i].gameObject.SetActive(Localization.currentLanguage == i);
        UIManager.instance.btn_Language = btnLanguage[Localization.currentLanguage];
    }

    void OnBtnInfo()
    {
        if (PayTable.instance.isShown)
        {
            PayTable.instance.SwitchWinPlans();
        }
        else
        {
            PayTable.instance.ShowPayTable();
        }
    }

    void OnBtnCancel()
    {
        SlotMachine.instance.CancelAutoSpin();
    }

    void OnBtnChangeBet()
    {
        SlotMachine.instance.ChangeBetPerLine();
        Persistence.SaveState();
    }

    void OnBtnChangeLines()
    {
        SlotMachine.instance.ChangeLines();
        Persistence.SaveState();
    }

    void OnBtnGambleRed()
    {
        SlotMachine.instance.OnGamble();
    }

    void OnBtnGambleBlack()
    {
        SlotMachine.instance.OnGamble();
    }

    void OnBtnRed()
    {
        Gamble.instance.Guess(true);
    }

    void OnBtnStart()
    {
        SlotMachine.instance.Spin();
    }

    void OnBtnStop()
    {
        SlotMachine.instance.Spin();
    }

    void OnBtnStopAuto()
    {
        SlotMachine.instance.StopAutoSpin();
    }

    void OnBtnTakeWin()
    {
        SlotMachine.instance.OnTakeWin();
    }
}
