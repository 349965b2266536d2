/*
 * Fills the first pay-table panel's labels with current prizes. UpdatePrices reads each symbol's
 * prizes at indices 0, 1 and 2 and writes them, formatted with ToStringF2, into that symbol's _3,
 * _4 and _5 labels. PayTable calls it each time a panel slides into view. Values are read at call
 * time, so the labels only change when it runs again.
 */
using UnityEngine;

public class WinPlan1 : MonoBehaviour
{
	public TextLabel AKQJ_3;
	public TextLabel AKQJ_4;
	public TextLabel AKQJ_5;

	public TextLabel Eye_3;
	public TextLabel Eye_4;
	public TextLabel Eye_5;

	public TextLabel Dog_3;
	public TextLabel Dog_4;
	public TextLabel Dog_5;

	public TextLabel Bird_3;
	public TextLabel Bird_4;
	public TextLabel Bird_5;

	public TextLabel Scarab_3;
	public TextLabel Scarab_4;
	public TextLabel Scarab_5;

	public TextLabel Key_3;
	public TextLabel Key_4;
	public TextLabel Key_5;

	public TextLabel Flower_3;
	public TextLabel Flower_4;
	public TextLabel Flower_5;

	public TextLabel Scatter_3;
	public TextLabel Scatter_4;
	public TextLabel Scatter_5;

	/// <summary>
	/// Set in Awake with no duplicate check, so the last instance to awaken is kept.
	/// </summary>
	public static WinPlan1 instance { get; private set; }
	
	void Awake()
	{
		instance = this;
	}

	void Start()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// Every row follows the same pattern: prize index 0 goes to the _3 label, 1 to _4 and 2 to _5.
	/// </summary>
	public void UpdatePrices()
	{
		AKQJ_3.textRaw = EOHSymbol.a.GetCurrentPrize(0).ToStringF2();
		AKQJ_4.textRaw = EOHSymbol.a.GetCurrentPrize(1).ToStringF2();
		AKQJ_5.textRaw = EOHSymbol.a.GetCurrentPrize(2).ToStringF2();

		Eye_3.textRaw = EOHSymbol.eye.GetCurrentPrize(0).ToStringF2();
		Eye_4.textRaw = EOHSymbol.eye.GetCurrentPrize(1).ToStringF2();
		Eye_5.textRaw = EOHSymbol.eye.GetCurrentPrize(2).ToStringF2();

		Dog_3.textRaw = EOHSymbol.dog.GetCurrentPrize(0).ToStringF2();
		Dog_4.textRaw = EOHSymbol.dog.GetCurrentPrize(1).ToStringF2();
		Dog_5.textRaw = EOHSymbol.dog.GetCurrentPrize(2).ToStringF2();

		Bird_3.textRaw = EOHSymbol.bird.GetCurrentPrize(0).ToStringF2();
		Bird_4.textRaw = EOHSymbol.bird.GetCurrentPrize(1).ToStringF2();
		Bird_5.textRaw = EOHSymbol.bird.GetCurrentPrize(2).ToStringF2();

		Scarab_3.textRaw = EOHSymbol.scarab.GetCurrentPrize(0).ToStringF2();
		Scarab_4.textRaw = EOHSymbol.scarab.GetCurrentPrize(1).ToStringF2();
		Scarab_5.textRaw = EOHSymbol.scarab.GetCurrentPrize(2).ToStringF2();

		Key_3.textRaw = EOHSymbol.key.GetCurrentPrize(0).ToStringF2();
		Key_4.textRaw = EOHSymbol.key.GetCurrentPrize(1).ToStringF2();
		Key_5.textRaw = EOHSymbol.key.GetCurrentPrize(2).ToStringF2();

		Flower_3.textRaw = EOHSymbol.flower.GetCurrentPrize(0).ToStringF2();
		Flower_4.textRaw = EOHSymbol.flower.GetCurrentPrize(1).ToStringF2();
		Flower_5.textRaw = EOHSymbol.flower.GetCurrentPrize(2).ToStringF2();

		// The scatter row reads from Symbol, unlike the EOHSymbol rows above.
		Scatter_3.textRaw = Symbol.scatter.GetCurrentPrize(0).ToStringF2();
		Scatter_4.textRaw = Symbol.scatter.GetCurrentPrize(1).ToStringF2();
		Scatter_5.textRaw = Symbol.scatter.GetCurrentPrize(2).ToStringF2();
	}
}
