using System.Collections.Generic;

/// <summary>
/// The reel strips: 5 reels of which 3 symbols show. The wild stands only on reels 1 to 3.
/// </summary>
public class SymbolProvider
{
	/// <summary>
	/// One letter a symbol: A, Eye, Dog, Bird, Scarab, Key, Flower, Pyramid, Horus.
	/// </summary>
	static readonly string[] strips = {
		"AFKSABFPDKAEFSBKAFDPESKABFKDSE",
		"KAFBSKEAPFDKASBFHKAESDPFBAKSFD",
		"FAHKSBAFDPKEASFKBDAFSPKEABFDKS",
		"SKHAFBDKAPFSEAKBFSDAKPFEBSAKFD",
		"BAFKSDPAEFKBSAFDKPAESBFKADSFKE",
	};

	static readonly Dictionary<char, Symbol> symbolOfLetter = new Dictionary<char, Symbol> {
		{ 'A', EOHSymbol.a }, { 'E', EOHSymbol.eye }, { 'D', EOHSymbol.dog }, { 'B', EOHSymbol.bird },
		{ 'S', EOHSymbol.scarab }, { 'K', EOHSymbol.key }, { 'F', EOHSymbol.flower },
		{ 'P', EOHSymbol.pyramid }, { 'H', EOHSymbol.horus },
	};

	public int reelCount { get { return strips.Length; } }

	public int visibleSymbolsOnReel { get { return 3; } }

	public int SymbolCountOnReel(int reelId)
	{
		return strips[reelId].Length;
	}

	public Symbol SymbolOnReel(int reelId, int index)
	{
		return symbolOfLetter[strips[reelId][index]];
	}
}
