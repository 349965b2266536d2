/*
 * Switches the background between a normal and a feature look and shows or hides banner objects
 * whose captions come from localization entries. The feature begin and end banners run as
 * coroutines and stay visible until an Interruptable's Block coroutine completes.
 */
using UnityEngine;
using System;
using System.Collections;

public class InterruptedException : Exception { };

public class BackgroundView : MonoBehaviour
{
	/// <summary>
	/// Awake overwrites this with each new instance and only logs a duplicate, so the last one
	/// awoken is the one returned by instance.
	/// </summary>
	private static BackgroundView _instance;

	public static BackgroundView instance { get { return _instance; } }
	
	public SpriteAnimation background;
	public SpriteAnimation backgroundLeft;
	public SpriteAnimation backgroundRight;
	
	public GameObject logo;
	
	public GameObject featureGameBegin;
	public GameObject featureGameEnd;
	public GameObject smallBanner;
	public TextLabel smallBannerCaption;
	public TextLabel featureEndBannerCaption;
	
	public GameObject winLimitBanner;
	public TextLabel winLimitBannerPrize;
	
	void Awake()
	{
		if (_instance != null)
		{
			Debug.Log("Create only one of this script!!!");
		}
		_instance = this;
	}
	
	public void NormalMode()
	{
		// Frame 0 is the normal look and FeatureMode picks frame 1 on the same three animations,
		// so each needs at least two frames.
		background.SelectFrame(0);
		backgroundLeft.SelectFrame(0);
		backgroundRight.SelectFrame(0);
		logo.SetActive(true);
	}
	
	public void FeatureMode()
	{
		background.SelectFrame( 1 );
		backgroundLeft.SelectFrame(1);
		backgroundRight.SelectFrame(1);
		logo.SetActive(false);
	}
	
	/// <summary>
	/// Returns the started Coroutine so a caller can yield on it and resume once the banner is
	/// hidden again.
	/// </summary>
	public Coroutine ShowFeatureBeginBanner()
	{
		return StartCoroutine(ShowFeatureBeginBannerEx());	
	}
	
	IEnumerator ShowFeatureBeginBannerEx()
	{
		featureGameBegin.SetActive(true);
		Interruptable interruptBanner = new Interruptable(false);
		// Yielding on the nested Block coroutine keeps the banner active until Block finishes.
		yield return StartCoroutine(interruptBanner.Block());
		featureGameBegin.SetActive(false);
	}
	
	public Coroutine ShowFeatureEndBanner(float win)
	{
		return StartCoroutine(ShowFeatureEndBannerEx(win));	
	}
	
	IEnumerator ShowFeatureEndBannerEx(float win)
	{
		featureGameEnd.SetActive(true);
		Interruptable interruptBanner = new Interruptable(false);
		// The win is formatted by ToStringF2 and passed as the entry's parameter.
		featureEndBannerCaption.textEntry = Localization.GetEntry("FEAT_End_2", StringHelpers.ToStringF2(win));
		yield return StartCoroutine(interruptBanner.Block());
		featureGameEnd.SetActive(false);
	}
	
	public void ShowSmallBanner(string textKey, params string[] parameters)
	{
		smallBanner.SetActive(true);
		smallBannerCaption.textEntry = Localization.GetEntry(textKey, parameters);	
	}

	public void HideSmallBanner()
	{
		smallBanner.SetActive(false);
	}
	
	/// <summary>
	/// Unlike the feature banners this does not wait, so the banner stays up until
	/// HideWinLimitBanner is called.
	/// </summary>
	public void ShowWinLimitBanner(float win)
	{
		winLimitBanner.SetActive(true);
		winLimitBannerPrize.textEntry = Localization.GetEntry("POPUP_Max_Win_Banner_3", StringHelpers.ToStringF2(win));
	}
	
	public void HideWinLimitBanner()
	{
		winLimitBanner.SetActive(false);
	}
}
