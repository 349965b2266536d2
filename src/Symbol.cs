/// <summary>
/// A reel symbol. Its name is also the base of every animation name ("Eye", "EyeAnim", "EyeMorph").
/// </summary>
public class Symbol
{
	/// <summary>
	/// The symbol that pays anywhere on the reels.
	/// </summary>
	public static Symbol scatter { get { return EOHSymbol.pyramid; } }

	public readonly string name;
	public readonly int sortOrder;
	public bool isWild;
	public bool isScatter;
	public bool expandsVertically;

	/// <summary>
	/// Prize for 3, 4 and 5 of a kind per unit bet.
	/// </summary>
	readonly float[] prizes;

	public Symbol(string name, int sortOrder, params float[] prizes)
	{
		this.name = name;
		this.sortOrder = sortOrder;
		this.prizes = prizes;
	}

	/// <summary>
	/// Prize for 3, 4 or 5 symbols (i = 0, 1, 2) at the current bet: line prizes times the bet per
	/// line, the scatter times the total bet.
	/// </summary>
	public float GetCurrentPrize(int i)
	{
		SlotMachine machine = SlotMachine.instance;
		return prizes[i] * (isScatter ? machine.bet : machine.betPerLine);
	}
}
