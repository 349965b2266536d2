/*
 * Shows or hides a row of line tag sprites: ShowAll activates every tag and ShowOnlyOne keeps only
 * the tag at the given index, with isRight choosing frame 2 instead of frame 0.
 */
using UnityEngine;

public class LineTags : MonoBehaviour {

	public SpriteAnimation[] tags;

    public bool isRight;

    public void ShowAll()
    {
        for (int i = 0; i < tags.Length; i++)
        {
            var t = tags[i];
            t.gameObject.SetActive(true);
            // Tags at index maxLines or above use the next frame, e.g. with maxLines 10 and
            // isRight true, tag 12 shows frame 3.
            var mod = i >= SlotMachine.instance.maxLines ? 1 : 0;
            t.SelectFrame((isRight ? 2 : 0) + mod);
        }
    }

    public void ShowOnlyOne(int id)
    {
        for (int i = 0; i < tags.Length; i++)
        {
            var t = tags[i];
            if(i == id)
            {
                t.gameObject.SetActive(true);
                t.SelectFrame(isRight ? 2 : 0);
            }else
            {
                t.gameObject.SetActive(false);
            }
        }
    }
}
