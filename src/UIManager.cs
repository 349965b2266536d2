/*
 * Drives whether a fixed set of slot-machine buttons is shown and usable, based on one enumerated
 * screen state. Other scripts reach the live component through the static instance and assign
 * UIManagerState. The setter ignores a repeated value, logs the change and calls
 * changeUIManagerState, whose switch sets all fourteen buttons through updateButton. Start applies
 * Idle, and OnAutoPlayChanged moves between the plain and autoplay forms of five states when
 * SlotMachine's autoSpin flag changes. In the autoplay states, the stop-autoplay button follows
 * SlotMachine's autoSpinCount, which is read only when such a state is applied.
 */
using UnityEngine;

/// <summary>
/// The public fields are set in the Inspector, and other scripts change the UI only through the
/// UIManagerState property or a direct call to changeUIManagerState.
/// </summary>
public class UIManager : MonoBehaviour {
	
	//////////////////////////////////////////////////////////////////
	// used for instance creation
	//
	//	ex. UIManager.instance.variableName
	//////////////////////////////////////////////////////////////////
	
	private static UIManager _instance = null;
	
	/// <summary>
	/// Returns whatever Awake last stored, so it is null until a UIManager has run Awake. A script
	/// reading it from its own Awake may still see null, while by the time any Start runs, every
	/// object active at scene load has finished Awake.
	/// </summary>
	public static UIManager instance
	{
		get
		{
			return _instance;
		}
	}
	
	//////////////////////////////////////////////////////////////////

	// game objects
	public GameObject WinMeter;
	
	// buttons
	public Button btn_Info;
	/// <summary>
	/// Every button field here must be assigned, because updateButton dereferences each one on
	/// every state change. One empty slot throws partway through a case and leaves the buttons
	/// after it in their previous state.
	/// </summary>
	public Button btn_Language;
	public Button btn_Start;
	public Button btn_Stop;
	public Button btn_TakeWin;
	public Button btn_Auto;
	public Button btn_StopAuto;
	public Button btn_Cancel;
	public Button btn_RedGamble;
	public Button btn_BlackGamble;
	public Button btn_Red;
	public Button btn_Black;
	public Button btn_ChangeBet;
	public Button btn_ChangeLines;

	// manager state
	public enum UIManagerStates{
		/// <summary>
		/// As the first member, undefined is the value _UIManagerState holds before anything
		/// assigns it, so the first real state always passes the setter's equality check.
		/// </summary>
		undefined,
		InsufficientCredit,
		Idle,
		SetAutoPlay,
		Spinning,
		Truncating,
		Respin,
		Bells,
		WinSteps,
		WinTransfer,
		FeatureTrigger,
		/// <summary>
		/// The Autoplay members mirror Spinning through FeatureTrigger. OnAutoPlayChanged converts
		/// only the Spinning, Bells, WinSteps, WinTransfer and FeatureTrigger pairs. The Truncating
		/// and Respin pairs change only when some caller sets them directly.
		/// </summary>
		AutoplaySpinning,
		AutoplayTruncating,
		AutoplayRespin,
		AutoplayBells,
		AutoplayWinSteps,
		AutoplayWinTransfer,
		AutoplayFeatureTrigger,
		FeatureStart,
		FeatureSpecial,
		FeatureSpinning,
		FeatureTruncating,
		FeatureBells,
		FeatureWinSteps,
		FeatureExit,
		GambleStart,
		GambleWaiting,
		GambleExit,
		WinLimit,
		/// <summary>
		/// AllDisabled has no case of its own in changeUIManagerState and, like undefined, falls
		/// into the default branch.
		/// </summary>
		AllDisabled
	}
	
	// button states
	private enum UIButtonStates{
		/// <summary>
		/// Only Enabled and Disabled lead to a call in updateButton. Lit reaches a case that makes
		/// no call, and no case in changeUIManagerState passes Lit.
		/// </summary>
		Enabled,
		Lit,
		Disabled
	}
	
	/// <summary>
	/// Backing field for UIManagerState. Writing it directly skips both the log and the button
	/// refresh, so it is written only inside the setter.
	/// </summary>
	private UIManagerStates _UIManagerState;
	
	public UIManagerStates initialState;
	
	// Use this for initialization
	void Awake () {
	
		// warn if already created
		if (_instance != null)
		{
			// A second UIManager only logs here and then replaces the first as the static
			// instance, so instance returns the one whose Awake ran last.
			Debug.Log ("Create only one of this script!!!");
		}
		
		// record instance for static use
		_instance = this;

	}
	
	/// <summary>
	/// Each assignment below goes through the setter, so the buttons are redrawn at once for the
	/// new state. Example: in Bells with autoSpin true, the state becomes AutoplayBells, which
	/// hides Info, Language and Auto and shows StopAuto with the look given by autoSpinCount.
	/// </summary>
	public void OnAutoPlayChanged(){

		// The checks run one after another rather than as else-if. No target state equals a later
		// source, so at most one assignment fires per call. Any state outside these five pairs,
		// such as Idle or Truncating, is left unchanged.
		if (SlotMachine.instance.autoSpin) {	
			// Example: Spinning becomes AutoplaySpinning, and the later checks against Bells,
			// WinSteps and the rest no longer match.
			if (UIManagerState == UIManagerStates.Spinning) {			UIManagerState = UIManagerStates.AutoplaySpinning;}
			if (UIManagerState == UIManagerStates.Bells) {				UIManagerState = UIManagerStates.AutoplayBells;}
			if (UIManagerState == UIManagerStates.WinSteps) {			UIManagerState = UIManagerStates.AutoplayWinSteps;}
			if (UIManagerState == UIManagerStates.WinTransfer) {		UIManagerState = UIManagerStates.AutoplayWinTransfer;}
			if (UIManagerState == UIManagerStates.FeatureTrigger) {		UIManagerState = UIManagerStates.AutoplayFeatureTrigger;}
		} else{
			// Mirror of the block above: when autoSpin is false, each of the five autoplay forms
			// returns to its plain form.
			if (UIManagerState == UIManagerStates.AutoplaySpinning) {			UIManagerState = UIManagerStates.Spinning;}
			if (UIManagerState == UIManagerStates.AutoplayBells) {				UIManagerState = UIManagerStates.Bells;}
			if (UIManagerState == UIManagerStates.AutoplayWinSteps) {			UIManagerState = UIManagerStates.WinSteps;}
			if (UIManagerState == UIManagerStates.AutoplayWinTransfer) {		UIManagerState = UIManagerStates.WinTransfer;}
			if (UIManagerState == UIManagerStates.AutoplayFeatureTrigger) {		UIManagerState = UIManagerStates.FeatureTrigger;}
		}
		
	}

	//////////////////////////////////////////////////////////////////
	
	private UIButtonStates StopAutoplayState{
	
		get{
			// Evaluated only while an autoplay case is being applied. If autoSpinCount changes
			// while the state stays the same, the StopAuto button keeps its old look until the
			// next real state change. Example: a count of 3 gives Enabled; a count of 0 gives
			// Disabled.
			return SlotMachine.instance.autoSpinCount == 0 ? UIButtonStates.Disabled : UIButtonStates.Enabled;
		}
	}

	//////////////////////////////////////////////////////////////////

	public UIManagerStates UIManagerState{

		get{
			return _UIManagerState;
		} set {
			// Assigning the current value does nothing, with no log and no redraw. To force the
			// buttons to be reapplied for the same state, call changeUIManagerState directly.
			if(_UIManagerState == value)
				return;
			
			// Logs every real transition, including the first one out of undefined.
			Debug.Log("UI STATE changed from: " + _UIManagerState + " to: " + value);
			
			// The field is written before the redraw because changeUIManagerState switches on
			// _UIManagerState rather than taking the state as a parameter.
			_UIManagerState = value;
			
			changeUIManagerState();
		}
	}

	//////////////////////////////////////////////////////////////////
	
	// Use this for initialization
	void Start () {
	
		// On a fresh component the field is still undefined, so this applies the Idle layout. That
		// layout enables Start, Auto, Info, Language, ChangeBet and ChangeLines and hides Stop,
		// TakeWin and the gamble buttons.
		UIManagerState = UIManagerStates.Idle;
	}
	
	//////////////////////////////////////////////////////////////////
	
	public void changeUIManagerState(){
	
		// Every case sets all fourteen buttons, so the result depends only on the new state, not
		// on the previous one. A button added later needs a line in every case, including default.
		// The second argument chooses whether OnEnabled or OnDisabled runs; the third decides
		// whether the button stays visible.
		switch(_UIManagerState){
		
			// Start and Auto remain visible but disabled, while ChangeBet, ChangeLines, Info and
			// Language stay enabled.
			case UIManagerStates.InsufficientCredit:
			
				updateButton(btn_Info, UIButtonStates.Enabled, true);
				updateButton(btn_Language, UIButtonStates.Enabled, true);
				updateButton(btn_Start, UIButtonStates.Disabled, true);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Enabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Enabled, true);
				
				break;

			case UIManagerStates.Idle:
			
				updateButton(btn_Info, UIButtonStates.Enabled, true);
				updateButton(btn_Language, UIButtonStates.Enabled, true);
				updateButton(btn_Start, UIButtonStates.Enabled, true);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Enabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Enabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Enabled, true);
				
				break;
				
			// Identical to Idle except that Cancel is shown and enabled.
			case UIManagerStates.SetAutoPlay:
			
				updateButton(btn_Info, UIButtonStates.Enabled, true);
				updateButton(btn_Language, UIButtonStates.Enabled, true);
				updateButton(btn_Start, UIButtonStates.Enabled, true);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Enabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Enabled, true);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Enabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Enabled, true);
				
				break;
				
			// Stop is the only enabled button. Info, Language, Auto, ChangeBet and ChangeLines
			// stay visible but disabled, and Start is hidden.
			case UIManagerStates.Spinning:
			
				updateButton(btn_Info, UIButtonStates.Disabled, true);
				updateButton(btn_Language, UIButtonStates.Disabled, true);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Enabled, true);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);
				
				break;

			// Same as Spinning except that Stop stays visible but is disabled.
			case UIManagerStates.Truncating:
			
				updateButton(btn_Info, UIButtonStates.Disabled, true);
				updateButton(btn_Language, UIButtonStates.Disabled, true);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, true);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);
				
				break;
				
			// Differs from Spinning only in Start: OnEnabled is called on it, and then it is
			// hidden by the false visibility flag.
			case UIManagerStates.Respin:
			
				updateButton(btn_Info, UIButtonStates.Disabled, true);
				updateButton(btn_Language, UIButtonStates.Disabled, true);
				updateButton(btn_Start, UIButtonStates.Enabled, false);
				updateButton(btn_Stop, UIButtonStates.Enabled, true);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);
				
				break;
				
			// Info and Language are enabled again, while Stop, Auto, ChangeBet and ChangeLines
			// stay visible but disabled, and Start is hidden.
			case UIManagerStates.Bells:
			
				updateButton(btn_Info, UIButtonStates.Enabled, true);
				updateButton(btn_Language, UIButtonStates.Enabled, true);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, true);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);
				
				break;
			
			// Besides Info and Language, TakeWin, Auto and both gamble entry buttons are enabled.
			// Start, Stop, ChangeBet and ChangeLines are hidden.
			case UIManagerStates.WinSteps:
			
				updateButton(btn_Info, UIButtonStates.Enabled, true);
				updateButton(btn_Language, UIButtonStates.Enabled, true);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Enabled, true);
				updateButton(btn_Auto, UIButtonStates.Enabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Enabled, true);
				updateButton(btn_BlackGamble, UIButtonStates.Enabled, true);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, false);
				
				break;
				
			// Lines up the same buttons as WinSteps, but TakeWin and both gamble entry buttons are
			// shown disabled while Auto stays enabled. The calls for TakeWin and Stop are in
			// swapped order, which has no effect on the result.
			case UIManagerStates.WinTransfer:
			
				updateButton(btn_Info, UIButtonStates.Enabled, true);
				updateButton(btn_Language, UIButtonStates.Enabled, true);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, true);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Enabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, true);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, true);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, false);
				
				break;
				
			// Start is enabled, while Auto, ChangeBet and ChangeLines are shown disabled and
			// TakeWin and the gamble buttons are hidden.
			case UIManagerStates.FeatureTrigger:
			
				updateButton(btn_Info, UIButtonStates.Enabled, true);
				updateButton(btn_Language, UIButtonStates.Enabled, true);
				updateButton(btn_Start, UIButtonStates.Enabled, true);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);
				
				break;

			// Across the autoplay cases, Info, Language, Auto and Start are hidden, and StopAuto
			// is visible with its look taken from StopAutoplayState. Here Stop is enabled, as in
			// Spinning.
			case UIManagerStates.AutoplaySpinning:

				updateButton(btn_Info, UIButtonStates.Disabled, false);
				updateButton(btn_Language, UIButtonStates.Disabled, false);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Enabled, true);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, false);
				updateButton(btn_StopAuto, StopAutoplayState, true);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);

				break;
				
			// Autoplay form of Truncating: Stop is visible but disabled, and StopAuto still
			// follows autoSpinCount.
			case UIManagerStates.AutoplayTruncating:

				updateButton(btn_Info, UIButtonStates.Disabled, false);
				updateButton(btn_Language, UIButtonStates.Disabled, false);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, true);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, false);
				updateButton(btn_StopAuto, StopAutoplayState, true);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);

				break;
				
			// Same buttons as AutoplaySpinning. Unlike plain Respin, Start receives Disabled here
			// before being hidden.
			case UIManagerStates.AutoplayRespin:

				updateButton(btn_Info, UIButtonStates.Disabled, false);
				updateButton(btn_Language, UIButtonStates.Disabled, false);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Enabled, true);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, false);
				updateButton(btn_StopAuto, StopAutoplayState, true);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);

				break;
				
			// Same as AutoplayTruncating. Info and Language stay hidden, whereas plain Bells
			// enables them.
			case UIManagerStates.AutoplayBells:

				updateButton(btn_Info, UIButtonStates.Disabled, false);
				updateButton(btn_Language, UIButtonStates.Disabled, false);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, true);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, false);
				updateButton(btn_StopAuto, StopAutoplayState, true);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);

				break;
				
			// TakeWin is enabled and StopAuto may be, while the gamble entry buttons, Auto,
			// ChangeBet and ChangeLines are hidden, so the gamble buttons are not reachable during
			// an autoplay win.
			case UIManagerStates.AutoplayWinSteps:

				updateButton(btn_Info, UIButtonStates.Disabled, false);
				updateButton(btn_Language, UIButtonStates.Disabled, false);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Enabled, true);
				updateButton(btn_Auto, UIButtonStates.Disabled, false);
				updateButton(btn_StopAuto, StopAutoplayState, true);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);

				break;
				
			// Like AutoplayWinSteps, but TakeWin stays visible and disabled.
			case UIManagerStates.AutoplayWinTransfer:

				updateButton(btn_Info, UIButtonStates.Disabled, false);
				updateButton(btn_Language, UIButtonStates.Disabled, false);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, true);
				updateButton(btn_Auto, UIButtonStates.Disabled, false);
				updateButton(btn_StopAuto, StopAutoplayState, true);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);

				break;
				
			// Start is enabled alongside StopAuto. Auto is hidden here, whereas FeatureTrigger
			// shows it disabled.
			case UIManagerStates.AutoplayFeatureTrigger:

				updateButton(btn_Info, UIButtonStates.Disabled, false);
				updateButton(btn_Language, UIButtonStates.Disabled, false);
				updateButton(btn_Start, UIButtonStates.Enabled, true);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, false);
				updateButton(btn_StopAuto, StopAutoplayState, true);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);

				break;
			
			// Produces exactly the FeatureTrigger layout: Info, Language and Start are enabled.
			case UIManagerStates.FeatureStart:
			
				updateButton(btn_Info, UIButtonStates.Enabled, true);
				updateButton(btn_Language, UIButtonStates.Enabled, true);
				updateButton(btn_Start, UIButtonStates.Enabled, true);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);
				
				break;

			// Start, Auto, ChangeBet and ChangeLines are the only visible buttons, and all four
			// are disabled, so no button can be pressed in this state.
			case UIManagerStates.FeatureSpecial:
			
				updateButton(btn_Info, UIButtonStates.Disabled, false);
				updateButton(btn_Language, UIButtonStates.Disabled, false);
				updateButton(btn_Start, UIButtonStates.Disabled, true);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);
				
				break;

			// Stop is the only enabled button. Unlike Spinning, Info and Language are hidden
			// rather than shown disabled.
			case UIManagerStates.FeatureSpinning:
			
				updateButton(btn_Info, UIButtonStates.Disabled, false);
				updateButton(btn_Language, UIButtonStates.Disabled, false);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Enabled, true);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);
				
				break;
			
			// Stop, Auto, ChangeBet and ChangeLines are shown disabled, and every other button is
			// hidden.
			case UIManagerStates.FeatureTruncating:
			
				updateButton(btn_Info, UIButtonStates.Disabled, false);
				updateButton(btn_Language, UIButtonStates.Disabled, false);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, true);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);
				
				break;
			
			// Identical to FeatureTruncating, so a change to one of these two layouts may also be
			// needed in the other.
			case UIManagerStates.FeatureBells:
			
				updateButton(btn_Info, UIButtonStates.Disabled, false);
				updateButton(btn_Language, UIButtonStates.Disabled, false);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, true);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);
				
				break;
			
			// Start is the only enabled button, and Auto, ChangeBet and ChangeLines are shown
			// disabled.
			case UIManagerStates.FeatureWinSteps:

				updateButton(btn_Info, UIButtonStates.Disabled, false);
				updateButton(btn_Language, UIButtonStates.Disabled, false);
				updateButton(btn_Start, UIButtonStates.Enabled, true);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);
				
				break;
				
			// Produces exactly the WinSteps layout: Info, Language, TakeWin, Auto and both gamble
			// entry buttons are enabled.
			case UIManagerStates.FeatureExit:
			
				updateButton(btn_Info, UIButtonStates.Enabled, true);
				updateButton(btn_Language, UIButtonStates.Enabled, true);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Enabled, true);
				updateButton(btn_Auto, UIButtonStates.Enabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Enabled, true);
				updateButton(btn_BlackGamble, UIButtonStates.Enabled, true);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, false);
				
				break;
				
			// No button is enabled. Info, Language, TakeWin, Auto and the gamble entry buttons
			// stay visible but disabled, while Red and Black are still hidden.
			case UIManagerStates.GambleStart:
			
				updateButton(btn_Info, UIButtonStates.Disabled, true);
				updateButton(btn_Language, UIButtonStates.Disabled, true);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, true);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, true);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, true);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, false);
				
				break;
				
			// Red and Black become visible and enabled, together with TakeWin, Info and Language.
			// The gamble entry buttons are hidden.
			case UIManagerStates.GambleWaiting:

				updateButton(btn_Info, UIButtonStates.Enabled, true);
				updateButton(btn_Language, UIButtonStates.Enabled, true);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Enabled, true);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Enabled, true);
				updateButton(btn_Black, UIButtonStates.Enabled, true);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, false);
				
				break;
				
			// Red and Black stay visible but disabled, as do Info, Language, TakeWin and Auto, so
			// nothing can be pressed.
			case UIManagerStates.GambleExit:

				updateButton(btn_Info, UIButtonStates.Disabled, true);
				updateButton(btn_Language, UIButtonStates.Disabled, true);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, true);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, true);
				updateButton(btn_Black, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, false);

				break;
			
			// Only Info and Language are enabled. TakeWin, Auto and the gamble entry buttons
			// remain visible but disabled.
			case UIManagerStates.WinLimit:

				updateButton(btn_Info, UIButtonStates.Enabled, true);
				updateButton(btn_Language, UIButtonStates.Enabled, true);
				updateButton(btn_Start, UIButtonStates.Disabled, false);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, true);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, true);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, true);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, false);

				break;
				
			// Reached by undefined and AllDisabled. No button is enabled; Info, Language, Start,
			// Auto, ChangeBet and ChangeLines stay visible, and the rest are hidden.
			default:
			
				updateButton(btn_Info, UIButtonStates.Disabled, true);
				updateButton(btn_Language, UIButtonStates.Disabled, true);
				updateButton(btn_Start, UIButtonStates.Disabled, true);
				updateButton(btn_Stop, UIButtonStates.Disabled, false);
				updateButton(btn_TakeWin, UIButtonStates.Disabled, false);
				updateButton(btn_Auto, UIButtonStates.Disabled, true);
				updateButton(btn_StopAuto, UIButtonStates.Disabled, false);
				updateButton(btn_Cancel, UIButtonStates.Disabled, false);
				updateButton(btn_RedGamble, UIButtonStates.Disabled, false);
				updateButton(btn_BlackGamble, UIButtonStates.Disabled, false);
				updateButton(btn_Red, UIButtonStates.Disabled, false);
				updateButton(btn_Black, UIButtonStates.Disabled, false);
				updateButton(btn_ChangeBet, UIButtonStates.Disabled, true);
				updateButton(btn_ChangeLines, UIButtonStates.Disabled, true);

				break;
		}
		
	}
	
	//////////////////////////////////////////////////////////////////
	
	void updateButton(Button btn, UIButtonStates bstate, bool visible){

		// The object is activated first so that OnDisabled or OnEnabled runs on an active
		// GameObject, even when the button was hidden by an earlier state. Only then is the
		// requested visibility applied. A null btn throws here, before any state call.
		btn.gameObject.SetActive(true);

		switch(bstate){
		
			case UIButtonStates.Disabled:
				btn.OnDisabled();
				break;
				
			case UIButtonStates.Enabled:
				btn.OnEnabled();
				break;
		
			// Lit makes no call, so a button passed Lit would keep the look its last OnEnabled or
			// OnDisabled gave it and would only be shown or hidden by the line below.
			case UIButtonStates.Lit:
				break;
		}
		
		// Passing false hides the button whatever state was just applied, which is how Respin
		// leaves Start enabled but off screen.
		btn.gameObject.SetActive(visible);
	}
}
