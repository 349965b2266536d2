using System.Collections;
using UnityEngine;

/// <summary>
/// Holds a coroutine until the player touches the screen, or at once when made interrupted.
/// </summary>
public class Interruptable
{
	bool interrupted;

	public Interruptable(bool interrupted)
	{
		this.interrupted = interrupted;
	}

	public IEnumerator Block()
	{
		while (!interrupted)
		{
			yield return null;
			// On the release, so the touch acts on no button that it enables.
			if (Input.GetMouseButtonUp(0))
				interrupted = true;
		}
	}
}
