/*
 * Plays a symbol morph sequence on a view's 5 by 3 grid. Initialize stores the view and sets the
 * six stage icons. Morph then darkens all cells except the Horus reel and the current-stage
 * symbols, and sweeps a light beam across the icons while spawned morphs turn them to the next
 * stage. It plays morph animations on the matching grid symbols and writes the next stage into
 * winSymbols. Initialize must run first, since every other method uses the stored view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EOHFeatureView : MonoBehaviour
{
    public SpriteAnimationManager[] symbols;
    public SpriteAnimation morph;
    public GameObject lightBeam;

    private SlotMachineViewBase view;

    /// <summary>
    /// Morph animation objects spawned by Morph, one per changing icon. CleanUp destroys any that
    /// are left over.
    /// </summary>
    private readonly List<SpriteAnimation> morphs = new List<SpriteAnimation>();

    private string[] horusAnimations = { "Horus1MorphKey", "Horus1MorphScarab", "Horus1MorphBird", "Horus1MorphDog", "Horus1MorphEye" };

    void Start ()
    {
        if (SlotMachine.instance.featureGame == null) Debug.Log("SlotMachine.instance.featureGame is null!!!");
        gameObject.SetActive(false);
	}

    public void Initialize(SlotMachineViewBase view, int morphId)
    {
        this.view = view;
        // Icons before morphId already show stage morphId, and the rest show their own stage. For
        // example, morphId 2 makes icons 0, 1 and 2 show stage 2, and icons 3 to 5 show stages 3
        // to 5.
        for (int i = 0; i < 6; i++)
            if (i < morphId)
                symbols[i].Play(EOHFeatureGame.symbolStages[morphId].name);
            else
                symbols[i].Play(EOHFeatureGame.symbolStages[i].name);
    }

    public void AdjustLightBeamAngle(Vector3 horusHeadPosition, float offset)
    {
        // offset counts icons along the row, 110 units apart, starting from a point 47.5 right of
        // and 32.5 below the first icon. For example, offset 1.5 gives x 212.5 before scaling. The
        // beam points from the head to that spot, plus 45 degrees.
        Vector3 symbolOffset = new Vector3(110 * offset + 47.5f, -32.5f, 0);
        symbolOffset.Scale(transform.localScale);
        Vector3 firstSymbolPosition = symbols[0].transform.localPosition + symbolOffset;
        Vector3 direction = firstSymbolPosition - horusHeadPosition;
        float angle = Mathf.Atan2(direction.y, direction.x);
        lightBeam.transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * angle + 45);
    }

    public void CleanUp()
    {
        for (int i = 0; i < morphs.Count; i++)
            Destroy(morphs[i].gameObject);
        morphs.Clear();
        lightBeam.SetActive(false);
        for (int reelId = 0; reelId < 5; reelId++)
            for (int slotId = 0; slotId < 3; slotId++)
                view.reels[reelId].SetSymbolDarkness(slotId, 0);
    }

    public IEnumerator Morph(int morphId, int horusReelId)
    {
        //create morphs
        for (int i = 0; i < morphId; i++)
        {
            SpriteAnimation newMorph = Instantiate(morph);
            newMorph.transform.parent = transform;
            newMorph.transform.localScale = new Vector3(1, 1, 1);
            newMorph.transform.localPosition = symbols[i].transform.localPosition;
            //position adjustment by design
            newMorph.transform.localPosition += new Vector3(-8, 8, 0);
            morphs.Add(newMorph);
        }

        Vector3 horusHeadOffset = new Vector3(20, 24, 0); // offset calculated manually so that the 'light' is coming out of horus' head
        // The head point is taken in the view's local space, then moved through world space into
        // this object's local space so the beam lines up with the Horus reel.
        Vector3 horusHeadPosition = view.GetSymbolPosition(horusReelId, 2, 0) + horusHeadOffset;
        horusHeadPosition = view.transform.TransformPoint(horusHeadPosition);
        horusHeadPosition = transform.InverseTransformPoint(horusHeadPosition);

        //bring the animation to the symbols
        lightBeam.transform.localPosition = horusHeadPosition;

        //playing animations
        view.reels[horusReelId].PlayAnimOnSymbol(0, "Horus3Morph");
        view.reels[horusReelId].PlayAnimOnSymbol(1, "Horus2Morph");
        // horusAnimations is indexed by morphId - 1, so morphId must lie between 1 and 5.
        view.reels[horusReelId].PlayAnimOnSymbol(2, horusAnimations[morphId - 1]);

        //get a reference to the horus anim
        var horusAnim = view.reels[horusReelId].GetCurrentAnimationOnSymbol(2);

        // Sounds play only for the main SlotMachineView; other views run the same sequence
        // silently.
        if (view == SlotMachineView.instance)
        {
            Sounds.instance.Play(Sounds.eSounds.HorusMorph);
        }

        //darken other symbols
        int morphingSymbolsCount = 0;
        float timer = 0;
        // For about one second, cells on the Horus reel and cells holding the current stage fade
        // to no darkness, and all others fade to full darkness. morphingSymbolsCount adds up
        // matches over every frame, so it only serves as a greater-than-zero test.
        while (timer <= 1)
        {
            for (int reelId = 0; reelId < 5; reelId++)
            {
                for (int slotId = 0; slotId < 3; slotId++)
                {
                    if (reelId == horusReelId || view.model.GetSymbol(reelId, slotId) == EOHFeatureGame.symbolStages[morphId - 1])
                    {
                        view.reels[reelId].LerpSymbolDarkness(slotId, 0, Time.deltaTime);
                        if (reelId != horusReelId)
                            morphingSymbolsCount++;
                    }
                    else
                        view.reels[reelId].LerpSymbolDarkness(slotId, 1, Time.deltaTime);
                }
            }

            timer += Time.deltaTime;
            yield return null;
        }

        //darkening has finished, create the morph

        timer = 0;
        float lightBeamLength = 1.4f;
        // timer runs morphId times faster than real time up to (morphId - 1) * 1.4, and a morph
        // starts each time it passes a multiple of 1.4. For example, morphId 3 ends at 2.8 after
        // about 0.93 seconds and starts morphs 0, 1 and 2. With morphId 1 the loop runs once.
        float timerEnd = (morphId - 1) * lightBeamLength;
        lightBeam.SetActive(true);
        float nextMorphTime = 0;
        while (timer <= timerEnd)
        {
            AdjustLightBeamAngle(horusHeadPosition,timer / lightBeamLength);
            yield return null;
            timer += Time.deltaTime * morphId;

            if (timer >= nextMorphTime)
            {
                int currentMorph = Mathf.FloorToInt(nextMorphTime / lightBeamLength);
                nextMorphTime += lightBeamLength;
                morphs[currentMorph].Play();
            }
            CheckMorphStage(morphs, morphId);
        }

        //continue the 'unrolling' of land morphs
        timer = 0;
        while (timer <= 1)
        {
            yield return null;
            timer += Time.deltaTime;
            CheckMorphStage(morphs, morphId);
        }

        //stop the light beam
        lightBeam.SetActive(false);

        //wait for horus to finish
        while (horusAnim.isPlaying)
        {
            yield return null;
            CheckMorphStage(morphs, morphId);
        }

        while (morphs[morphId - 1].isPlaying)
        {
            yield return null;
            CheckMorphStage(morphs, morphId);
        }

        //clean up
        for (int i = 0; i < morphId; i++)
            Destroy(morphs[i].gameObject);
        morphs.Clear();

        // play the morph animation and wait for it to complete only if there was a morph at all
        if (morphingSymbolsCount > 0)
        {
            if (view == SlotMachineView.instance)
            {
                if (morphId == 5)
                {
                    Sounds.instance.Play(Sounds.eSounds.SymbolMorph2);
                }
                else
                {
                    Sounds.instance.Play(Sounds.eSounds.SymbolMorph1);
                }
            }

            // Every grid symbol of the current stage plays its stage name plus "Morph", and only
            // the first one found is waited on.
            SpriteAnimation morphAnim = null;
            for (int reelId = 0; reelId < 5; reelId++)
            {
                for (int slotId = 0; slotId < 3; slotId++)
                {
                    if (view.model.GetSymbol(reelId, slotId) == EOHFeatureGame.symbolStages[morphId - 1])
                    {
                        view.reels[reelId].PlayAnimOnSymbol(slotId, EOHFeatureGame.symbolStages[morphId - 1].name + "Morph");
                        if (morphAnim == null)
                            morphAnim = view.reels[reelId].GetCurrentAnimationOnSymbol(slotId);
                    }
                }
            }
            if (morphAnim != null)
                while (morphAnim.isPlaying)
                { yield return null; }
        }

        // symbolStages needs at least morphId + 1 entries, since matching cells receive the next
        // stage.
        for (int reelId = 0; reelId < 5; reelId++)
        {
            for (int slotId = 0; slotId < 3; slotId++)
            {
                if (view.model.GetSymbol(reelId, slotId) == EOHFeatureGame.symbolStages[morphId - 1])
                    view.model.winSymbols[reelId, slotId] = EOHFeatureGame.symbolStages[morphId];
            }
        }
    }

    public IEnumerator UndoDarkness()
    {
        // Fades all cells back over half a second at double rate, then forces darkness 0 on every
        // cell.
        float timer = 0.5f;
        while (timer >= 0)
        {
            for (int reelId = 0; reelId < 5; reelId++)
                for (int slotId = 0; slotId < 3; slotId++)
                    view.reels[reelId].LerpSymbolDarkness(slotId, 0, Time.deltaTime * 2);
            timer -= Time.deltaTime;
            yield return null;
        }
        for (int reelId = 0; reelId < 5; reelId++)
            for (int slotId = 0; slotId < 3; slotId++)
                view.reels[reelId].SetSymbolDarkness(slotId, 0);
    }

    /// <summary>
    /// At frame 12 of a morph, the icon under it switches to the next stage. This runs every frame,
    /// so Play may be called on the same icon more than once.
    /// </summary>
    private void CheckMorphStage(List<SpriteAnimation> morphs, int morphId)
    {
        for (int i = 0; i < morphId; i++)
            if (morphs[i].currentFrame == 12)
                symbols[i].Play(EOHFeatureGame.symbolStages[morphId].name);
    }
}
