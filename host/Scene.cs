/*
 * Builds, through EngineLoop.LoadScene, the object tree that the game scripts look up, with blank
 * sprites, silent clips and the public fields they read set by hand. Roots are created in this
 * order: camera and hidden prefab root, machine, labels and UI, the views, lines, background, the
 * button row, sounds, the gamble, the pay table, and Startup last. The Scene keeps handles that
 * Program uses to click and print: the buttons by bare name, the pay-table pages, the gamble
 * history, the big card and both feature views. Points on screen have negative y.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's scene as the engine would load it: every object the scripts expect, their
/// public fields wired, blank sprites and silent clips. World units: x to the right, y up, the
/// screen's top-left corner at (0, 0), 1024 x 768.
/// </summary>
public class Scene
{
	/// <summary>
	/// Keyed by the bare name, such as "Start", while the object itself is named "btnStart"; the
	/// gamble's two buttons are added too.
	/// </summary>
	public readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
	public GameObject winPlan1;
	public GameObject winPlan2;
	public Transform gambleHistory;
	public SpriteAnimationManager bigCard;
	public EOHFeatureView featureView;
	public EOHFeatureView demoFeatureView;

	/// <summary>
	/// One shared blank sprite fills every frame of every animation.
	/// </summary>
	static readonly Sprite blank = Sprite.Create("Blank");
	/// <summary>
	/// Inactive root, so the templates that scripts are given as prefabs never show.
	/// </summary>
	Transform prefabs;

	/// <summary>
	/// In SymbolAnimations each symbol name gives a still and a ten-frame Anim animation; each
	/// feature stage symbol gets one one-frame animation per stage name.
	/// </summary>
	static readonly string[] symbolNames = { "A", "Eye", "Dog", "Bird", "Scarab", "Key", "Flower", "Pyramid", "Horus", "Horus1", "Horus2", "Horus3" };
	static readonly string[] stageNames = { "Flower", "Key", "Scarab", "Bird", "Dog", "Eye" };

	public static Scene Build()
	{
		var scene = new Scene();
		// Build hands BuildObjects to the engine's scene load instead of calling it itself.
		EngineLoop.LoadScene(scene.BuildObjects);
		return scene;
	}

	static GameObject Create(string name, Transform parent, float x = 0, float y = 0)
	{
		var gameObject = new GameObject(name);
		// The parent is set before localPosition, so x and y are relative to the parent; a null
		// parent makes a root at world (x, y).
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = new Vector3(x, y, 0);
		return gameObject;
	}

	static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
	{
		return Create(name, parent, x, y).AddComponent<T>();
	}

	static GameObject Hidden(string name, Transform parent)
	{
		var gameObject = Create(name, parent);
		gameObject.SetActive(false);
		return gameObject;
	}

	static SpriteAnimation Animation(string name, int frames, Transform parent)
	{
		// Every frame is the blank sprite, so animations differ only in frame count, such as 5 for
		// the small card and 6 for each card flip.
		var animation = Add<SpriteAnimation>(name, parent);
		animation.gameObject.AddComponent<SpriteRenderer>();
		animation.frames = new Sprite[frames];
		for (int i = 0; i < frames; i++)
			animation.frames[i] = blank;
		return animation;
	}

	/// <summary>
	/// A sprite with named animations, each on an inactive child; frames a name from the table.
	/// </summary>
	static SpriteAnimationManager Animated(string name, Transform parent, IEnumerable<KeyValuePair<string, int>> animations)
	{
		var manager = Add<SpriteAnimationManager>(name, parent);
		manager.gameObject.AddComponent<SpriteRenderer>();
		var list = new List<SpriteAnimation>();
		foreach (var animation in animations)
		{
			var child = Animation(animation.Key, animation.Value, manager.transform);
			// Each animation is an inactive child, and the manager gets them in the order the
			// table lists them.
			child.gameObject.SetActive(false);
			list.Add(child);
		}
		manager.animations = list.ToArray();
		return manager;
	}

	static IEnumerable<KeyValuePair<string, int>> Frames(int frames, params string[] names)
	{
		// Gives every name the same count, so Frames(5, "RedGlowAnim", "RedGlowWideAnim") yields
		// two five-frame entries.
		foreach (string name in names)
			yield return new KeyValuePair<string, int>(name, frames);
	}

	static IEnumerable<KeyValuePair<string, int>> SymbolAnimations()
	{
		// 12 symbol names give a still and an Anim each, 24 entries; the open, morph, feature and
		// glow animations add 16 more, 40 in all.
		var list = new List<KeyValuePair<string, int>>();
		foreach (string name in symbolNames)
		{
			list.AddRange(Frames(1, name));
			list.AddRange(Frames(10, name + "Anim"));
		}
		list.AddRange(Frames(9, "HorusOpenAnim"));
		list.AddRange(Frames(13, "Horus3Morph", "Horus2Morph", "Horus1MorphKey", "Horus1MorphScarab", "Horus1MorphBird", "Horus1MorphDog", "Horus1MorphEye"));
		list.AddRange(Frames(13, "FlowerMorph", "KeyMorph", "ScarabMorph", "BirdMorph", "DogMorph"));
		list.AddRange(Frames(10, "PyramidFeature"));
		list.AddRange(Frames(5, "RedGlowAnim", "RedGlowWideAnim"));
		return list;
	}

	static TextLabel Label(string name, Transform parent, float x = 0, float y = 0)
	{
		return Add<TextLabel>(name, parent, x, y);
	}

	Button MakeButton(string name, Transform parent, float x, float y)
	{
		// The object is named btn plus the name and sits on layer 8 with a 90 x 50 collider
		// centred on its position; reusing a name replaces the dictionary entry.
		var button = Add<Button>("btn" + name, parent, x, y);
		button.gameObject.layer = 8;
		button.gameObject.AddComponent<SpriteRenderer>();
		button.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(90, 50);
		button.sprOn = Sprite.Create(name + "On");
		button.sprLit = Sprite.Create(name + "Lit");
		button.sprOff = Sprite.Create(name + "Off");
		buttons[name] = button;
		return button;
	}

	EOHFeatureView FeatureView(string name, Transform parent)
	{
		// Six stage symbols, 110 units apart going down from the view's origin, each holding the
		// six one-frame stage animations; the morph template lives under the hidden prefabs, and
		// the light beam starts inactive.
		var view = Add<EOHFeatureView>(name, parent, 1040, -100);
		view.symbols = new SpriteAnimationManager[6];
		for (int i = 0; i < 6; i++)
			view.symbols[i] = Animated("Stage " + i, view.transform, Frames(1, stageNames));
		for (int i = 0; i < 6; i++)
			view.symbols[i].transform.localPosition = new Vector3(0, -110 * i, 0);
		view.morph = Animation("Morph", 14, prefabs);
		view.lightBeam = Hidden("LightBeam", view.transform);
		return view;
	}

	LineView Line(string name, Transform parent, int fragments, int verticalFragments, GameObject frame, GameObject frameBig, GameObject caption)
	{
		var line = Add<LineView>(name, parent);
		line.lineFragments = new GameObject[fragments];
		// Fragments are empty children; all lines share the same three frame, big frame and
		// caption templates.
		for (int i = 0; i < fragments; i++)
			line.lineFragments[i] = Create("Fragment " + i, line.transform);
		line.lineFragmentsVertical = new GameObject[verticalFragments];
		for (int i = 0; i < verticalFragments; i++)
			line.lineFragmentsVertical[i] = Create("Vertical " + i, line.transform);
		line.frame = frame;
		line.frameBig = frameBig;
		line.frameCaption = caption;
		return line;
	}

	LineTags Tags(string name, Transform parent, bool isRight)
	{
		// Right-hand tags sit at x 1000 and left-hand ones at x 20, both at y -200; the ten tags,
		// Tag 1 to Tag 10, have four frames each.
		var tags = Add<LineTags>(name, parent, isRight ? 1000 : 20, -200);
		tags.isRight = isRight;
		tags.tags = new SpriteAnimation[10];
		for (int i = 0; i < 10; i++)
			tags.tags[i] = Animation("Tag " + (i + 1), 4, tags.transform);
		return tags;
	}

	void BuildObjects()
	{
		// 4:3 matches the 1024 x 768 screen.
		Add<Camera>("Main Camera", null).aspect = 4f / 3f;
		prefabs = Hidden("Prefabs", null).transform;
		var symbolPrefab = Animated("Symbol", prefabs, SymbolAnimations());
		// The symbol template holds the 40 symbol animations and a 174 x 174 collider.
		symbolPrefab.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(174, 174);

		// The machine first: the views read SlotMachine.instance when they wake.
		var machine = Add<SlotMachine>("SlotMachine", null);
		// The feature game lives on the machine's object; it is given the main feature view once
		// that view is built.
		machine.featureGame = machine.gameObject.AddComponent<EOHFeatureGame>();
		var labels = Add<LabelManager>("Labels", null);
		var ui = Add<UIManager>("UI", null);

		var view = Add<SlotMachineView>("SlotMachineView", null);
		view.symbolViewPrefab = symbolPrefab.gameObject;
		view.gameObject.AddComponent<EOHHorusExpandView>();
		view.gameObject.AddComponent<EOHPyramidView>();
		featureView = FeatureView("FeatureView", null);
		machine.featureGame.featureView = featureView;

		labels.CMeter = Label("CMeter", labels.transform, 100, -700);
		labels.BLine = Label("BLine", labels.transform, 250, -700);
		labels.TBet = Label("TBet", labels.transform, 400, -700);
		labels.Message1Line = Label("Message1Line", labels.transform, 389, -640);
		labels.Message2Line = Label("Message2Line", labels.transform, 389, -665);
		labels.MessageBigLine = Label("MessageBigLine", labels.transform, 389, -650);
		labels.AutoPlayCounter = Label("AutoPlayCounter", labels.transform, 700, -700);
		labels.FrameLabels = new TextLabel[5];
		for (int i = 0; i < 5; i++)
			labels.FrameLabels[i] = Label("FrameLabel " + i, labels.transform);
		// Both win meter labels are children of WinMeter, which starts inactive, so neither shows
		// until WinMeter is activated.
		ui.WinMeter = Create("WinMeter", ui.transform, 850, -650);
		labels.WinMeterValue = Label("WinMeterValue", ui.WinMeter.transform);
		labels.WinMeterPaid = Label("WinMeterPaid", ui.WinMeter.transform, 0, -20);
		ui.WinMeter.SetActive(false);

		var lines = Add<LineManager>("Lines", null);
		var frame = Create("Frame", prefabs);
		var frameBig = Create("FrameBig", prefabs);
		var caption = Create("FrameCaption", prefabs);
		lines.lines = new LineView[10];
		// Ten lines with 11 fragments and 4 vertical fragments each; the scatter frames are a line
		// with none of either.
		for (int i = 0; i < 10; i++)
			lines.lines[i] = Line("Line " + (i + 1), lines.transform, 11, 4, frame, frameBig, caption);
		lines.scatterFrames = Line("ScatterFrames", lines.transform, 0, 0, frame, frameBig, caption);
		lines.tagsLeft = Tags("TagsLeft", lines.transform, false);
		lines.tagsRight = Tags("TagsRight", lines.transform, true);

		var background = Add<BackgroundView>("Background", null);
		background.background = Animation("Scenery", 2, background.transform);
		background.backgroundLeft = Animation("SceneryLeft", 2, background.transform);
		background.backgroundRight = Animation("SceneryRight", 2, background.transform);
		background.logo = Create("Logo", background.transform);
		// Banners start inactive, each caption a child of its banner, so Screen lists a banner
		// only once something activates it.
		background.featureGameBegin = Hidden("FeatureBeginBanner", background.transform);
		background.featureGameEnd = Hidden("FeatureEndBanner", background.transform);
		background.featureEndBannerCaption = Label("FeatureEndCaption", background.featureGameEnd.transform);
		background.smallBanner = Hidden("SmallBanner", background.transform);
		background.smallBannerCaption = Label("SmallBannerCaption", background.smallBanner.transform);
		background.winLimitBanner = Hidden("WinLimitBanner", background.transform);
		background.winLimitBannerPrize = Label("WinLimitPrize", background.winLimitBanner.transform);

		var buttonRow = Create("Buttons", null).transform;
		var manager = buttonRow.gameObject.AddComponent<ButtonManager>();
		string[] rowNames = { "Info", "Language", "Language2", "ChangeLines", "ChangeBet", "Auto", "Cancel", "StopAuto", "GambleRed", "GambleBlack", "TakeWin", "Red", "Black", "Start", "Stop", "DebugOn", "DebugOff" };
		// Nine buttons a row, 110 apart: index i is placed at x = 60 + 110 * (i % 9), y = -720 -
		// 60 * (i / 9), so Info is at (60, -720), and GambleBlack, index 9, starts the second row
		// at (60, -780).
		for (int i = 0; i < rowNames.Length; i++)
			MakeButton(rowNames[i], buttonRow, 60 + 110 * (i % 9), -720 - 60 * (i / 9));
		manager.btnInfo = ui.btn_Info = buttons["Info"];
		// The button manager gets both language buttons and the UI only the first; Language2
		// starts inactive.
		manager.btnLanguage = new List<Button> { buttons["Language"], buttons["Language2"] };
		buttons["Language2"].gameObject.SetActive(false);
		ui.btn_Language = buttons["Language"];
		manager.btnChangeLines = ui.btn_ChangeLines = buttons["ChangeLines"];
		manager.btnChangeBet = ui.btn_ChangeBet = buttons["ChangeBet"];
		manager.btnAuto = ui.btn_Auto = buttons["Auto"];
		manager.btnCancel = ui.btn_Cancel = buttons["Cancel"];
		manager.btnStopAuto = ui.btn_StopAuto = buttons["StopAuto"];
		manager.btnGambleRed = ui.btn_RedGamble = buttons["GambleRed"];
		manager.btnGambleBlack = ui.btn_BlackGamble = buttons["GambleBlack"];
		manager.btnTakeWin = ui.btn_TakeWin = buttons["TakeWin"];
		manager.btnRed = ui.btn_Red = buttons["Red"];
		manager.btnBlack = ui.btn_Black = buttons["Black"];
		manager.btnStart = ui.btn_Start = buttons["Start"];
		manager.btnStop = ui.btn_Stop = buttons["Stop"];
		// The debug buttons are wired to the button manager only.
		manager.btnDebugOn = buttons["DebugOn"];
		manager.btnDebugOff = buttons["DebugOff"];

		var sounds = Add<Sounds>("Sounds", null);
		// One clip per eSounds name, in the order Enum.GetNames returns them; each clip is one
		// sample, one channel, 44100 Hz, not streamed.
		var soundNames = Enum.GetNames(typeof(Sounds.eSounds));
		sounds.clips = new AudioClip[soundNames.Length];
		for (int i = 0; i < soundNames.Length; i++)
			sounds.clips[i] = AudioClip.Create(soundNames[i], 1, 1, 44100, false);
		Add<WinCounter>("WinCounter", null);

		BuildGamble(manager);
		BuildPayTable();
		// Startup is created after every other object in the scene.
		Add<Startup>("Startup", null);
	}

	void BuildGamble(ButtonManager manager)
	{
		// The gamble's root starts at x 1200, right of the 1024-wide screen, and its children are
		// placed relative to it.
		var gamble = Add<Gamble>("Gamble", null, 1200, 0);
		gamble.black_up = Sprite.Create("BlackUp");
		gamble.black_down = Sprite.Create("BlackDown");
		gamble.red_up = Sprite.Create("RedUp");
		gamble.red_down = Sprite.Create("RedDown");
		// Built with MakeButton, so both gamble buttons are in the buttons dictionary and Command
		// can click them by name.
		gamble.redButton = manager.btnGambleUIRed = MakeButton("GambleUIRed", gamble.transform, 300, -450);
		gamble.blackButton = manager.btnGambleUIBlack = MakeButton("GambleUIBlack", gamble.transform, 700, -450);
		bigCard = gamble.bigCard = Animated("BigCard", gamble.transform, Frames(1, "Back"));
		var flips = new List<SpriteAnimation>(gamble.bigCard.animations);
		// The big card's animations end in the order Back, BackFlip, CFlip, DFlip, HFlip, SFlip;
		// each flip has 6 frames and starts inactive.
		foreach (string flip in new[] { "BackFlip", "CFlip", "DFlip", "HFlip", "SFlip" })
		{
			var animation = Animation(flip, 6, gamble.bigCard.transform);
			animation.gameObject.SetActive(false);
			flips.Add(animation);
		}
		gamble.bigCard.animations = flips.ToArray();
		gamble.bigCard.transform.localPosition = new Vector3(500, -350, 0);
		// Five frames, 0 to 4, which Program.Screen reads as four letters and "?".
		gamble.smallCard = Animation("SmallCard", 5, prefabs).gameObject;
		gamble.firstHistoryCardPosition = new Vector3(250, -650, 0);
		// Screen looks for history cards among the gamble's own children, so gambleHistory is the
		// gamble's transform.
		gambleHistory = gamble.transform;
		gamble.toWinLeft = Label("ToWinLeft", gamble.transform, 200, -200);
		gamble.toWinRight = Label("ToWinRight", gamble.transform, 800, -200);
		gamble.debugNextCard = Label("DebugNextCard", gamble.transform, 500, -150);
	}

	void BuildPayTable()
	{
		var payTable = Add<PayTable>("PayTable", null);
		// The swipe hint starts inactive, and the page border list is empty.
		payTable.swipeAssist = Hidden("SwipeAssist", payTable.transform);
		payTable.swipeAssist.AddComponent<SpriteRenderer>();
		payTable.winPlanBorders = new GameObject[0];

		// Page 1 sits one screen height up, at (0, 768), and page 2 two screen widths right, at
		// (2048, 0).
		winPlan1 = payTable.winPlan1 = Create("WinPlan1", payTable.transform, 0, 768);
		var page = winPlan1.AddComponent<WinPlan1>();
		// Every public field of WinPlan1 typed TextLabel gets a new label named after the field,
		// at the page's origin.
		foreach (var field in typeof(WinPlan1).GetFields())
			if (field.FieldType == typeof(TextLabel))
				field.SetValue(page, Label(field.Name, winPlan1.transform));

		winPlan2 = payTable.winPlan2 = Create("WinPlan2", payTable.transform, 2048, 0);
		foreach (var plan in new[] { winPlan1, winPlan2 })
		{
			plan.layer = 9;
			// A 1024 x 768 box offset by (512, -384) spans from the page's top-left origin to
			// (1024, -768), a whole page on layer 9.
			var area = plan.AddComponent<BoxCollider2D>();
			area.size = new Vector2(1024, 768);
			area.offset = new Vector2(512, -384);
		}
		// The demo's feature view starts (and hides itself) before the demo machine shows it.
		demoFeatureView = FeatureView("DemoFeatureView", winPlan2.transform);
		var demo = Add<WinPlanSlotMachine>("DemoMachine", winPlan2.transform);
		demo.featureView = demoFeatureView;
		// The demo view gets the game's symbol padding constant.
		Add<WinPlanSlotMachineView>("DemoView", winPlan2.transform).padding = Constants.symbolInternalPadding;
	}
}
