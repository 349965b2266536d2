using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started as the start program starts it, with its own saved-game file and a fixed
/// random seed; commands go in as a user types them.
/// </summary>
public class Session : IDisposable
{
	public readonly string prefsPath;
	public Program program;
	public string screen;

	public Session(int seed = 1, string prefsPath = null)
	{
		this.prefsPath = prefsPath ?? Path.GetTempFileName();
		Debug.quiet = true;
		PlayerPrefs.filePath = this.prefsPath;
		UnityEngine.Random.InitState(seed);
		Localization.currentLanguage = 0;
		Persistence.lastSpinOnLoad = false;
		program = new Program();
		screen = program.Screen();
	}

	public SlotMachine machine { get { return SlotMachine.instance; } }

	public UIManager.UIManagerStates ui { get { return UIManager.instance.UIManagerState; } }

	/// <summary>
	/// Runs the commands in turn; screen holds what the last one showed.
	/// </summary>
	public string Do(params string[] commands)
	{
		foreach (string command in commands)
			screen = program.Command(command);
		return screen;
	}

	/// <summary>
	/// Puts each reel so that its middle row shows that index of its strip, as debug mode's clicks
	/// do, and turns debug mode on so the next spin lands there.
	/// </summary>
	public void SetReels(params int[] middleIndexes)
	{
		if (!machine.debugMode)
			Do("DebugOff");
		for (int reelId = 0; reelId < middleIndexes.Length; reelId++)
			machine.reels[reelId].DebugSetOffset(-(middleIndexes[reelId] + 1));
	}

	/// <summary>
	/// Every reel stands exactly on the stop saved when its spin began.
	/// </summary>
	public void AssertReelsOnSavedStops()
	{
		for (int reelId = 0; reelId < 5; reelId++)
		{
			int target = Mathf.FloorToInt(PlayerPrefs.GetFloat("r" + (78 + reelId * 4)));
			Assert.Same(machine.symbolProvider.SymbolOnReel(reelId, (30 - target) % 30), machine.reels[reelId].GetSymbolInSlot(0));
		}
	}

	public string Label(string name)
	{
		foreach (TextLabel label in LabelManager.instance.allLabels)
			if (label.name == name)
				return label.text;
		return null;
	}

	public void Dispose()
	{
		File.Delete(prefsPath);
	}
}
