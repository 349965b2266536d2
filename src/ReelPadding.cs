/// <summary>
/// Supplies how many symbols a reel travels before reaching its spin target.
/// </summary>
abstract public class ReelPadding
{
    public abstract int GetPadding(Reel reel);
}
