using System.Collections;
using UnityEngine;

/// <summary>
/// Counts a win up on the win meter and moves it from there to the credit meter, which then shows
/// what was paid.
/// </summary>
public class WinCounter : MonoBehaviour
{
	public static WinCounter instance { get; private set; }

	/// <summary>
	/// Counting up or paying out takes about this many seconds, whatever the amount.
	/// </summary>
	public float countSeconds = 1.5f;

	float shownWin;
	float targetWin;

	public bool isCounting { get { return shownWin < targetWin; } }

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Counts the meter up from what it shows to win.
	/// </summary>
	public void CountUp(float win)
	{
		UIManager.instance.WinMeter.SetActive(true);
		LabelManager.instance.WinMeterPaid.textRaw = string.Empty;
		targetWin = win;
		if (shownWin > win)
			shownWin = win;
		ShowWin();
	}

	void Update()
	{
		if (!isCounting)
			return;
		shownWin = Mathf.Min(targetWin, shownWin + Mathf.Max(targetWin, 1) * Time.deltaTime / countSeconds);
		ShowWin();
	}

	void ShowWin()
	{
		LabelManager.instance.WinMeterValue.textRaw = shownWin.ToStringF2();
	}

	/// <summary>
	/// Moves the total win into the credits, counting the win meter down and the credit meter up.
	/// </summary>
	public IEnumerator Transfer()
	{
		SlotMachine machine = SlotMachine.instance;
		float win = machine.totalWin;
		float startCredits = machine.credits;
		UIManager.instance.WinMeter.SetActive(true);
		for (float paid = 0; paid < win; paid += Mathf.Max(win, 1) * Time.deltaTime / countSeconds)
		{
			machine.credits = startCredits + paid;
			shownWin = win - paid;
			ShowWin();
			machine.UpdateMeters();
			yield return null;
		}
		machine.credits = startCredits + win;
		machine.totalWin = 0;
		shownWin = targetWin = 0;
		LabelManager.instance.WinMeterValue.textRaw = string.Empty;
		LabelManager.instance.WinMeterPaid.textRaw = win.ToStringF2();
		machine.UpdateMeters();
	}

	/// <summary>
	/// Hides the meter with the paid amount once the next game's reels stop.
	/// </summary>
	public static void HideMeterPaid()
	{
		if (instance == null || LabelManager.instance.WinMeterPaid.textRaw == string.Empty)
			return;
		LabelManager.instance.WinMeterPaid.textRaw = string.Empty;
		UIManager.instance.WinMeter.SetActive(false);
	}
}
