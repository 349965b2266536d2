/*
 * Draws one payline and highlights its matching symbols. ShowMatchLine turns on the eleven
 * horizontal fragments and hides the odd ones whose reel matches the line. For each such reel it
 * calls ShowFrame, which instantiates a normal or big frame, sometimes a caption, and fills that
 * reel's shared frame label. Every frame and caption created is stored in objects, so HideLine can
 * destroy them before hiding the line. ShowLine restores the bare line without removing frames.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineView : MonoBehaviour {

	/// <summary>
	/// Eleven fragments, indexed so that odd indices 1, 3, 5, 7, 9 sit on reels 0 to 4 and even
	/// indices join them.
	/// </summary>
	public GameObject[] lineFragments;
    public GameObject frame;
    public GameObject frameBig;
    public GameObject frameCaption;
    public GameObject[] lineFragmentsVertical;
    /// <summary>
    /// Frames and captions made by ShowFrame; only HideLine destroys and clears them.
    /// </summary>
    private List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Rows are picked by lineId (row 1 for ids above 6, else row 0) and columns by vertical
    /// fragment index; values are reels passed to GetSymbolForMatch.
    /// </summary>
    private int[,] horusVariations = new int[,] { { 1, 1, 3, 3 },{2,2,2,2} };

	// Use this for initialization
	void Start () 
    {
	
	}
	

    /// <summary>
    /// win defaults to -1 and is printed only when no win limit, scatter or wild text applies.
    /// </summary>
    public void ShowFrame(int reelId, int slot, float win = -1f)
    {
        var sym = SlotMachine.instance.GetSymbol(reelId, slot, false);
        GameObject frameObject = null;
        GameObject graphics = null;
        Vector3 graphicsPos;

        // A vertically expanding symbol always gets the big frame at slot 1, with the caption
        // anchored at slot 2, whatever slot was passed.
        if (sym.expandsVertically)
        {
            //big frame
            frameObject = Instantiate(frameBig);
            frameObject.transform.parent = this.transform;
            frameObject.transform.localPosition = SlotMachineView.instance.GetSymbolPosition(reelId, 1, 0);
            graphicsPos = SlotMachineView.instance.GetSymbolPosition(reelId, 2, 0);
        }
        else
        {
            frameObject = Instantiate(frame);
            frameObject.transform.parent = this.transform;
            // The normal frame is raised one unit, and the caption below is placed relative to
            // this position.
            frameObject.transform.localPosition = SlotMachineView.instance.GetSymbolPosition(reelId, slot, 0) + new Vector3(0,1,0);
            graphicsPos = frameObject.transform.localPosition;
        }

        if (SlotMachine.instance.state != SlotMachineState.WinSteps && //the slot machine is not stepping through wins
            (reelId == 0  || sym.isWild || sym.isScatter || SlotMachine.instance.maxWinCelebration))   //and the symbol is the first symbol, wild, scatter or the player won a reel limit
        {
            // frame caption and label
            graphicsPos += new Vector3(-60, 99, 0);

            //frame caption
            graphics = Instantiate(frameCaption);
            graphics.transform.parent = this.transform;
            graphics.transform.localPosition = graphicsPos;
            graphics.transform.localScale = new Vector3(1, 1, 1);

            //frame label
            var label = LabelManager.instance.FrameLabels[reelId];
            // The label comes from LabelManager per reel rather than being instantiated, so it is
            // not added to objects; its x follows the requested slot and it sits 14 units below
            // the caption.
            label.transform.localPosition = new Vector3(SlotMachineView.instance.GetSymbolPosition(reelId, slot, 0).x, graphicsPos.y - 14, 0);
            // Precedence is win limit, then a scatter on any reel other than firstScatter, then
            // wild, then the win with two decimals; a scatter on firstScatter falls through to the
            // wild or win text.
            if (SlotMachine.instance.maxWinCelebration)
                label.textEntry = Localization.GetEntry("Gen_Win_Limit");
            else if (sym.isScatter && reelId != SlotMachine.instance.firstScatter)
                label.textEntry = Localization.GetEntry("GEN_Scatter");
            else if (sym.isWild)
                label.textEntry = Localization.GetEntry("GEN_Wild");
            else
                label.textRaw = win.ToStringF2();

            objects.Add(graphics);
        }

        frameObject.transform.localScale = new Vector3(1, 1, 1);
        // Added after the caption, so objects holds both for HideLine.
        objects.Add(frameObject);
    }

    public void ShowMatchLine(Match match)
    {
        gameObject.SetActive(true);
        // Ids below 10 reset the vertical fragments; for id 10 and above neither vertical nor
        // horizontal fragments are switched on here.
        if (match.line.lineId < 10)
        {
            // murcielago lines
            for (int i = 0; i < 4; i++)
                if (lineFragmentsVertical[i] != null) lineFragmentsVertical[i].SetActive(false);

        }

		for(int i = 0; i < 11; i++)
        {

            // murcielago lines
            if (match.line.lineId < 10)
                lineFragments[i].SetActive(true);

                // This if/else chain runs for every lineId; only the SetActive just above is
                // limited to ids below 10.
                if (i % 2 == 1)     // those stupid matching points
			    {
				    // Maps odd fragment indices to reels, e.g. i = 5 gives reel 2.
				    int j = (i-1) / 2;
				    if(match.IsMatching(j))
				    {

                    if (match.line.lineId < 10)
                        lineFragments[i].SetActive(false);

					    // line[j] is the slot the line crosses on reel j; the frame is labelled
					    // with the match prize.
					    int slot = match.line[j];
					    ShowFrame (j, slot, match.GetPrize ());
				    }
			    }

                else if(i >= 2 && i <= 8 && match.line.lineId > 2 && match.line.lineId < 10 && match.line.lineId != 6 && match.line.lineId != 5 )
                {

                    // murcielago lines
                    int j = (i / 2) - 1;
                    // Reached for even i from 2 to 8 on line ids 3, 4, 7, 8 and 9, where j = i/2 -
                    // 1 runs 0 to 3, e.g. i = 6 gives j = 2.
                    if (lineFragmentsVertical[j] != null)
                    {
                        // Ids 7 to 9 use row 1 of horusVariations and ids 3 and 4 row 0.
                        int v = match.line.lineId > 6 ? 1 : 0;

                        int reelId = horusVariations[v, j];
                        var sym = SlotMachine.instance.GetSymbolForMatch(reelId, 1);

                        // Only an expanding symbol swaps the horizontal fragment for the vertical
                        // one; otherwise both stay as set earlier.
                        if (sym.expandsVertically)
                        {
                            lineFragments[i].SetActive(false);
                            lineFragmentsVertical[j].SetActive(true);
                        } 


                    }
                }
		}
	}

    /// <summary>
    /// Destroys every frame and caption from ShowFrame, empties the list so they are not destroyed
    /// twice, then hides the line.
    /// </summary>
    internal void HideLine()
    {
        foreach (var obj in objects)
        {
            Destroy(obj);
        }
        objects.Clear();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets to a plain line for any lineId: vertical fragments off, all eleven horizontal
    /// fragments on; frames from ShowFrame stay until HideLine.
    /// </summary>
    internal void ShowLine()
    {
        this.gameObject.SetActive(true);
        for (int i = 0; i < 4; i++)
            if (lineFragmentsVertical[i] != null) lineFragmentsVertical[i].SetActive(false);
        for(int i = 0; i < 11; i++)
        {
            lineFragments[i].SetActive(true);
        }
    }
}
