/// <summary>
/// Ordered phases; the view compares them with &lt; and &gt;=.
/// </summary>
public enum SlotMachineState { Normal, Spinning, Bell, CustomAnimation, WinSteps, WinTune, WinLineLoops, FeatureBegin, FeatureCustom, Finished }
