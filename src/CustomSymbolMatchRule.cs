/// <summary>
/// Lets a game change the symbol that a slot counts and shows as.
/// </summary>
public abstract class CustomSymbolMatchRule
{
	public abstract void OverrideSymbol(SlotMachineBase slotMachine, int reelId, int slot, ref Symbol symbol);
}
