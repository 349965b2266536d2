using UnityEngine;

/// <summary>
/// Plays the game's sounds, one AudioSource a sound; clips holds a clip for each eSounds value, in
/// the enum's order.
/// </summary>
public class Sounds : MonoBehaviour
{
	/// <summary>
	/// GambleWon to GambleWon5 must stay consecutive: Gamble plays GambleWon + round.
	/// </summary>
	public enum eSounds
	{
		Error, InfoButton, Button, ReelSpin, ReelStop, Win, FeatureStart,
		GambleStart, GambleLoop, GambleWon, GambleWon2, GambleWon3, GambleWon4, GambleWon5,
		HorusMorph, SymbolMorph1, SymbolMorph2
	}

	public static Sounds instance { get; private set; }

	public AudioClip[] clips;

	AudioSource[] sources;

	void Awake()
	{
		instance = this;
		sources = new AudioSource[clips.Length];
		for (int i = 0; i < clips.Length; i++)
		{
			sources[i] = gameObject.AddComponent<AudioSource>();
			sources[i].clip = clips[i];
		}
	}

	public void Play(eSounds sound, bool loop = false)
	{
		sources[(int)sound].loop = loop;
		sources[(int)sound].Play();
	}

	public void Stop(eSounds sound)
	{
		sources[(int)sound].Stop();
	}

	public void PlayReelStop(int reelId)
	{
		Play(eSounds.ReelStop);
	}

	/// <summary>
	/// Ends the loop that plays while the reels spin.
	/// </summary>
	public void StopRandomReel()
	{
		Stop(eSounds.ReelSpin);
	}
}
