/*
 * Shows and hides payline views, scatter frames and line tags. HideAllLines is the reset run
 * before showing anything: it hides every line and the scatter frames, shows all tags and blanks
 * the five frame labels. Line ids below 10 go to the lines array, and other ids go to
 * scatterFrames.
 */
using UnityEngine;

public class LineManager : MonoBehaviour
{
    private static LineManager _instance;
    public LineView[] lines;
    public LineView scatterFrames;
    public LineTags tagsLeft;
    public LineTags tagsRight;

    public static LineManager instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance != null)
        {
            Debug.Log("Create only one of this script!!!");
        }

        _instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        HideAllLines();
    }

    public void ShowCurrentLines()
    {
        HideAllLines();
        // Shows the first maxLines entries, so lines must hold at least that many; null entries
        // are skipped.
        for (int i = 0; i < SlotMachine.instance.maxLines; i++)
        {
            if (lines[i] != null)
                lines[i].ShowLine();
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void HideAllLines()
    {
        foreach (var lineView in lines)
        {
            if (lineView != null)
                lineView.HideLine();
        }
        //show all the paylines tags
        tagsLeft.ShowAll();
        tagsRight.ShowAll();

        //hide the scatter lines
        scatterFrames.HideLine();

        //remove pay label frames
        for (int i = 0; i < 5; i++)
            LabelManager.instance.FrameLabels[i].textRaw = string.Empty;
    }

    public void ShowAllTags()
    {
        tagsLeft.ShowAll();
        tagsRight.ShowAll();
    }

    internal void ShowScatterFrames()
    {
        // Uses the last entry of matches, so that list must not be empty.
        var previousMatch = SlotMachine.instance.matches[SlotMachine.instance.matches.Count - 1];
        ShowMatchLine(previousMatch);
    }

    public void ShowMatchLine(Match match)
    {
        HideAllLines();
        if (match.line.lineId < 10)
            lines[match.line.lineId].ShowMatchLine(match);
        else
            scatterFrames.ShowMatchLine(match);


        //show all corresponding tags
        if (SlotMachine.instance.state >= SlotMachineState.WinTune)
            ShowAllTags();
        //show only the corresponding win tag
        else if (match.line.lineId < 10)
        {
            // Before WinTune, only this line's tags stay shown on both sides. From WinTune on, and
            // for scatter ids, all tags remain shown.
            tagsLeft.ShowOnlyOne(match.line.lineId);
            tagsRight.ShowOnlyOne(match.line.lineId);
        }
    }
}
