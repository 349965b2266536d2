/*
 * Feature lifecycle: coroutine setup, teardown and win sequence, end check, persistence.
 */
using UnityEngine;
using System.Collections;

public interface IFeatureGameBase {
	IEnumerator Initialize();
	IEnumerator Uninitialize(bool silent = false);
	IEnumerator FeatureWinSequence();
	bool CheckFeatureEnd();
	void SaveState();
	void LoadState();
}
