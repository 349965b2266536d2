/*
 * Holds the game's text labels and sets the message area through static methods. Each method
 * clears the three message lines and then writes one or two localized entries. ClearMessages also
 * moves the lines to x 480 while the win meter is active or a max win is celebrated, and to x 389
 * otherwise. The static methods reach the labels through the instance set in Awake, so Awake must
 * have run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class LabelManager : MonoBehaviour
{
    private static LabelManager _instance;
    public TextLabel CMeter;
    public TextLabel BLine;
    public TextLabel TBet;
    public TextLabel WinMeterValue;
    public TextLabel WinMeterPaid;
    public TextLabel Message1Line;
    public TextLabel Message2Line;
    public TextLabel MessageBigLine;
    public TextLabel AutoPlayCounter;
    public TextLabel[] FrameLabels;

    /// <summary>
    /// Labels refreshed together by RefreshAllLabels, for example after a language change.
    /// </summary>
    internal List<TextLabel> allLabels = new List<TextLabel>();

    public static LabelManager instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        // A second LabelManager only logs a message and then takes over as the instance.
        if (_instance != null)
        {
            Debug.Log("Create only one of this script!!!");
        }

        _instance = this;
    }

    void Start()
    {
        // Start clears the message lines so they begin empty and placed for the current layout.
        ClearMessages();
    }

    internal void RefreshAllLabels()
    {
        foreach (var lbl in allLabels)
            lbl.UpdateText();
    }

    public static void OnSpin()
    {
        // During auto spins the messages are left in place.
        if (SlotMachine.instance.autoSpinCount > 0)
            return;
        ClearMessages();
    }

    public static void ClearMessages()
    {
        // Only x changes with the layout; y and z keep their values.
        if (UIManager.instance.WinMeter.activeSelf || SlotMachine.instance.maxWinCelebration)
        {
            var pos = instance.MessageBigLine.transform.localPosition;
            pos.x = 480;
            instance.MessageBigLine.transform.localPosition = pos;
            pos = instance.Message1Line.transform.localPosition;
            pos.x = 480;
            instance.Message1Line.transform.localPosition = pos;
            pos = instance.Message2Line.transform.localPosition;
            pos.x = 480;
            instance.Message2Line.transform.localPosition = pos;
        }
        else
        {
            var pos = instance.MessageBigLine.transform.localPosition;
            pos.x = 389.0f;
            instance.MessageBigLine.transform.localPosition = pos;
            pos = instance.Message1Line.transform.localPosition;
            pos.x = 389.0f;
            instance.Message1Line.transform.localPosition = pos;
            pos = instance.Message2Line.transform.localPosition;
            pos.x = 389.0f;
            instance.Message2Line.transform.localPosition = pos;
        }

        // Empty text is set through textRaw rather than through a localized entry.
        instance.MessageBigLine.textRaw = string.Empty;
        instance.Message1Line.textRaw = string.Empty;
        instance.Message2Line.textRaw = string.Empty;
    }

    public static void OnGameOver()
    {
        // No game-over message is written during a max-win celebration or during auto spins, so
        // the messages already shown stay.
        if (SlotMachine.instance.maxWinCelebration)
            return;

        if (SlotMachine.instance.autoSpinCount > 0)
            return;
        ClearMessages();
        instance.MessageBigLine.textEntry = Localization.GetEntry("Gen_Game_Over_Credit");
    }

    public static void OnWin()
    {
        ClearMessages();
        instance.Message1Line.textEntry = Localization.GetEntry("GEN_Win_Celebration_Multi_Gamble_1");
        // The fixed count 5 is passed as the entry's argument, as in OnGambleRound.
        int max = 5;
        instance.Message2Line.textEntry = Localization.GetEntry("GEN_Win_Celebration_Multi_Gamble_2", max.ToString());
    }

    public static void OnGambleEnd()
    {
        ClearMessages();
        instance.Message1Line.textEntry = Localization.GetEntry("GAMBLE_Exit_Zero_Credit_1");
        instance.Message2Line.textEntry = Localization.GetEntry("GAMBLE_Exit_Zero_Credit_2");
    }

    public static void OnInsufficientCredits()
    {
        ClearMessages();
        instance.Message1Line.textEntry = Localization.GetEntry("GEN_Insufficient_Credit_1");
        instance.Message2Line.textEntry = Localization.GetEntry("GEN_Insufficient_Credit_2");
    }

    public static void OnFreeGame(int max, int current)
    {
        ClearMessages();
        // The arguments are given as current first, then max.
        instance.MessageBigLine.textEntry = Localization.GetEntry("GEN_Free_Game", current.ToString(), max.ToString());
    }

    public static void PlaceBets()
    {
        // Logs to the console and shows the same entry as OnTooLowBet's first line, but in the big
        // line.
        Debug.Log ("bet");
        ClearMessages();
        instance.MessageBigLine.textEntry = Localization.GetEntry("GEN_Total_Bet_Less_1");
    }

    public static void OnAutoPlay()
    {
        ClearMessages();
        instance.MessageBigLine.textEntry = Localization.GetEntry("GEN_Autoplay");
    }

    public static void RefreshAutoPlay()
    {
        // Zero spins show an empty counter rather than 0.
        if (SlotMachine.instance.autoSpinCount == 0)
            instance.AutoPlayCounter.textRaw = string.Empty;
        else
            instance.AutoPlayCounter.textRaw = SlotMachine.instance.autoSpinCount.ToString();
    }

    public static void OnFeatureEnd()
    {
    }

    internal static void FeatureGameStartMessage()
    {
        ClearMessages();
        instance.Message1Line.textEntry = Localization.GetEntry("GEN_Start_Of_Feature_1");
        instance.Message2Line.textEntry = Localization.GetEntry("GEN_Start_Of_Feature_2");
    }

    public static void OnGambleRound(int currentRound)
    {
        ClearMessages();
        int max = 5;
        instance.Message1Line.textEntry = Localization.GetEntry("GAMBLE_Counter_1", currentRound.ToString(), max.ToString());
        instance.Message2Line.textEntry = Localization.GetEntry("GAMBLE_Counter_2");
    }

    public static void OnGambleWon()
    {
        ClearMessages();
        instance.MessageBigLine.textEntry = Localization.GetEntry("GAMBLE_Won");
    }

    internal static void OnNotEnoughCredits()
    {
        ClearMessages();
        instance.Message1Line.textEntry = Localization.GetEntry("GAME_End_1");
        instance.Message2Line.textEntry = Localization.GetEntry("GAME_End_2");
    }

    internal static void TouchToContinue()
    {
        ClearMessages();
        instance.MessageBigLine.textEntry = Localization.GetEntry("GAME_Continue");
    }

    internal static void OnTooLowBet()
    {
        ClearMessages();
        instance.Message1Line.textEntry = Localization.GetEntry("GEN_Total_Bet_Less_1");
        // The amount is passed as the fixed text "0,05", not formatted from a number.
        instance.Message2Line.textEntry = Localization.GetEntry("GEN_Total_Bet_Less_2", "0,05");
    }

    internal static void OnWinLimit()
    {
        ClearMessages();
        instance.MessageBigLine.textEntry = Localization.GetEntry("POPUP_Max_Win_Celebration");
    }
}
