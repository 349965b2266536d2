using System.Collections;
using UnityEngine;

/// <summary>
/// The start screen. Input is ignored while it shows; once every object has started it restores the
/// saved game, or begins a new one, and hides.
/// </summary>
public class Startup : MonoBehaviour
{
	public static bool shown = true;

	void Awake()
	{
		shown = true;
	}

	void Start()
	{
		StartCoroutine(Restore());
	}

	IEnumerator Restore()
	{
		// One frame, so every object's Start has run.
		yield return null;
		if (!Persistence.LoadState())
			SlotMachine.instance.NewGame();
		shown = false;
		gameObject.SetActive(false);
	}
}
