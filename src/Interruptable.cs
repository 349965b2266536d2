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
			if (Input.GetMouseButtonDown(0))
				interrupted = true;
		}
	}
}
