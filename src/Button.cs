using UnityEngine;

/// <summary>
/// A screen button: ButtonManager finds it through its collider on layer 8. Its sprite shows whether
/// it is enabled (sprOn), held down (sprLit) or disabled (sprOff).
/// </summary>
public class Button : MonoBehaviour
{
	public Sprite sprOn;
	public Sprite sprLit;
	public Sprite sprOff;

	public bool isDisabled { get; private set; }

	public void OnEnabled()
	{
		isDisabled = false;
		OnReleased();
	}

	public void OnDisabled()
	{
		isDisabled = true;
		OnReleased();
	}

	public void OnPushed()
	{
		if (!isDisabled)
			GetComponent<SpriteRenderer>().sprite = sprLit;
	}

	public void OnReleased()
	{
		GetComponent<SpriteRenderer>().sprite = isDisabled ? sprOff : sprOn;
	}
}
