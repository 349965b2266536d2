/*
 * Feature game contract that also reports morphed symbols.
 */
using UnityEngine;

public interface IEOHFeatureGame: IFeatureGameBase {
	bool isSymbolMorphed(EOHSymbol symbol);
	EOHSymbol getMorphedSymbol();
}
