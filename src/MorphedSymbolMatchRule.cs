/// <summary>
/// A symbol that the machine's feature game has morphed counts and shows as the current stage.
/// </summary>
public class MorphedSymbolMatchRule : CustomSymbolMatchRule
{
	public override void OverrideSymbol(SlotMachineBase slotMachine, int reelId, int slot, ref Symbol symbol)
	{
		var featureGame = slotMachine.GetFeatureGame() as IEOHFeatureGame;
		var eohSymbol = symbol as EOHSymbol;
		if (featureGame != null && eohSymbol != null && featureGame.isSymbolMorphed(eohSymbol))
			symbol = featureGame.getMorphedSymbol();
	}
}
