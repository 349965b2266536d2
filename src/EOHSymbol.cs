/// <summary>
/// The symbols of this game with their prizes for 3, 4 and 5 of a kind.
/// </summary>
public class EOHSymbol : Symbol
{
	public static readonly EOHSymbol a = new EOHSymbol("A", 0, 5, 25, 100);
	public static readonly EOHSymbol flower = new EOHSymbol("Flower", 1, 5, 25, 100);
	public static readonly EOHSymbol key = new EOHSymbol("Key", 2, 5, 30, 120);
	public static readonly EOHSymbol scarab = new EOHSymbol("Scarab", 3, 10, 40, 150);
	public static readonly EOHSymbol bird = new EOHSymbol("Bird", 4, 15, 75, 250);
	public static readonly EOHSymbol dog = new EOHSymbol("Dog", 5, 20, 100, 400);
	public static readonly EOHSymbol eye = new EOHSymbol("Eye", 6, 25, 125, 750);
	public static readonly EOHSymbol pyramid = new EOHSymbol("Pyramid", 7, 2, 10, 100) { isScatter = true };
	/// <summary>
	/// The expanding wild: it stands for every symbol but the scatter and pays nothing itself.
	/// </summary>
	public static readonly EOHSymbol horus = new EOHSymbol("Horus", 8, 0, 0, 0) { isWild = true, expandsVertically = true };

	public EOHSymbol(string name, int sortOrder, params float[] prizes) : base(name, sortOrder, prizes)
	{
	}
}
