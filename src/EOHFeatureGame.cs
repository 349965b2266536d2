using System.Collections;
using UnityEngine;

/// <summary>
/// The main machine's free games: each wild that ends up in a reel's middle row climbs the morph
/// ladder one stage, and symbols of the stages below count as the current stage.
/// </summary>
public class EOHFeatureGame : MonoBehaviour, IEOHFeatureGame
{
	/// <summary>
	/// The morph ladder: stage i morphs into stage i + 1.
	/// </summary>
	public static readonly EOHSymbol[] symbolStages = { EOHSymbol.flower, EOHSymbol.key, EOHSymbol.scarab, EOHSymbol.bird, EOHSymbol.dog, EOHSymbol.eye };

	public EOHFeatureView featureView;
	public int freeGamesCount = 10;

	public bool isActive { get; private set; }
	public int currentMorphStage { get; private set; }
	public int freeGamesPlayed;
	public float featureWin;

	public IEnumerator Initialize()
	{
		isActive = true;
		BackgroundView.instance.FeatureMode();
		featureView.gameObject.SetActive(true);
		featureView.Initialize(SlotMachineView.instance, currentMorphStage);
		yield break;
	}

	public IEnumerator Uninitialize(bool silent = false)
	{
		if (!silent)
			yield return BackgroundView.instance.ShowFeatureEndBanner(featureWin);
		featureView.CleanUp();
		featureView.gameObject.SetActive(false);
		BackgroundView.instance.NormalMode();
		LabelManager.OnFeatureEnd();
		isActive = false;
		currentMorphStage = 0;
		freeGamesPlayed = 0;
		featureWin = 0;
	}

	/// <summary>
	/// Each reel whose middle symbol is the wild advances the stage by one, up to 5.
	/// </summary>
	public IEnumerator FeatureWinSequence()
	{
		SlotMachine machine = SlotMachine.instance;
		bool morphed = false;
		for (int reelId = 0; reelId < machine.reels.Length; reelId++)
		{
			if (machine.GetSymbol(reelId, 1) == EOHSymbol.horus && currentMorphStage < 5)
			{
				currentMorphStage++;
				yield return StartCoroutine(featureView.Morph(currentMorphStage, reelId));
				morphed = true;
			}
		}
		if (morphed)
			yield return StartCoroutine(featureView.UndoDarkness());
	}

	public bool CheckFeatureEnd()
	{
		return isActive && freeGamesPlayed >= freeGamesCount;
	}

	public bool isSymbolMorphed(EOHSymbol symbol)
	{
		if (!isActive)
			return false;
		for (int i = 0; i < currentMorphStage; i++)
			if (symbol == symbolStages[i])
				return true;
		return false;
	}

	public EOHSymbol getMorphedSymbol()
	{
		return symbolStages[currentMorphStage];
	}

	public void SaveState()
	{
		// Also on while its begin banner shows, so a restart starts it.
		PlayerPrefs.SetInt("fA", isActive || SlotMachine.instance.state == SlotMachineState.FeatureBegin ? 1 : 0);
		PlayerPrefs.SetInt("fS", currentMorphStage);
		PlayerPrefs.SetInt("fG", freeGamesPlayed);
		PlayerPrefs.SetFloat("fW", featureWin);
	}

	public void LoadState()
	{
		currentMorphStage = PlayerPrefs.GetInt("fS");
		freeGamesPlayed = PlayerPrefs.GetInt("fG");
		featureWin = PlayerPrefs.GetFloat("fW");
		if (PlayerPrefs.GetInt("fA") == 1)
			StartCoroutine(Initialize());
	}
}
