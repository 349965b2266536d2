using UnityEngine;

/// <summary>
/// A line of text on screen: either plain text or a localized entry that is rendered again in the
/// current language by UpdateText.
/// </summary>
public class TextLabel : MonoBehaviour
{
	Localization.Entry entry;

	public string text { get; private set; }

	public string textRaw
	{
		get { return text; }
		set
		{
			entry = null;
			text = value;
		}
	}

	public Localization.Entry textEntry
	{
		get { return entry; }
		set
		{
			entry = value;
			UpdateText();
		}
	}

	void Awake()
	{
		if (text == null)
			text = string.Empty;
		LabelManager.instance.allLabels.Add(this);
	}

	public void UpdateText()
	{
		if (entry != null)
			text = entry.ToString();
	}
}
