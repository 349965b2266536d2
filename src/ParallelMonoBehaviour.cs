using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts coroutines side by side and waits until every one of them has ended.
/// </summary>
public class ParallelMonoBehaviour : MonoBehaviour
{
	readonly List<Coroutine> parallelCoroutines = new List<Coroutine>();

	public void StartCoroutineParallel(IEnumerator routine)
	{
		parallelCoroutines.Add(StartCoroutine(routine));
	}

	/// <summary>
	/// Waits for the coroutines started in parallel since the last wait.
	/// </summary>
	public IEnumerator WaitForParallelCoroutines()
	{
		var started = new List<Coroutine>(parallelCoroutines);
		parallelCoroutines.Clear();
		foreach (Coroutine coroutine in started)
			yield return coroutine;
	}
}
