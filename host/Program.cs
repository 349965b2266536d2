/*
 * Drives the game without a window from a text script. The constructor builds the scene and runs
 * frames until the start screen is gone. Main then passes each line of standard input to Command,
 * which turns it into simulated input, engine time or a button click and returns the text from
 * Screen. Screen reads the game's singletons and the Scene's handles. It empties
 * AudioSource.started on every call, so each dump lists only the sounds started since the previous
 * one. PlayerPrefs are saved once input ends.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The start program: builds the scene, runs frames, takes one command a line from standard input
/// and prints the screen as text after each.
/// </summary>
public class Program
{
	public readonly Scene scene;

	public Program()
	{
		EngineLoop.Reset();
		scene = Scene.Build();
		// Steps single frames while the start screen shows, at most 500, then runs another 0.1
		// seconds before the first screen is printed.
		for (int i = 0; i < 500 && Startup.shown; i++)
			EngineLoop.Frame();
		EngineLoop.Run(0.1f);
	}

	public static void Main(string[] args)
	{
		// Engine logging stays quiet unless the GAME_LOG environment variable is set, whatever its
		// value.
		Debug.quiet = Environment.GetEnvironmentVariable("GAME_LOG") == null;
		var program = new Program();
		Console.WriteLine(program.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Blank lines and lines starting with # are skipped with no echo and no screen; every
			// other line is echoed after "> " and followed by the screen it leads to.
			if (line.Trim().Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			Console.WriteLine(program.Command(line));
		}
		PlayerPrefs.Save();
	}

	static float Number(string text)
	{
		// Invariant culture, so "0.5" parses the same on a machine of any locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Carries out one command and returns the screen after it.
	/// </summary>
	public string Command(string line)
	{
		// Runs of spaces count as one, so "click  100   -200" gives three words; Main passes no
		// blank lines, so words[0] exists.
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			// Waits are in seconds of engine time; click takes x y, and drag takes the from and to
			// points as x y x y, in the scene's world units.
			case "wait":
				EngineLoop.Run(Number(words[1]));
				break;
			case "click":
				Click(new Vector3(Number(words[1]), Number(words[2]), 0));
				break;
			case "drag":
				Drag(new Vector3(Number(words[1]), Number(words[2]), 0), new Vector3(Number(words[3]), Number(words[4]), 0));
				break;
			case "key":
				// The key name parses case-insensitively, so "space" and "Space" give the same
				// KeyCode.
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				EngineLoop.Run(0.1f);
				break;
			default:
				Button button;
				// Language clicks the Language button while it is active and Language2 otherwise,
				// just as Screen prints both as Language; any other word must be a key of
				// scene.buttons, or no screen is returned.
				if (words[0] == "Language")
					button = scene.buttons["Language"].gameObject.activeSelf ? scene.buttons["Language"] : scene.buttons["Language2"];
				else if (!scene.buttons.TryGetValue(words[0], out button))
					return "unknown command: " + line + "\n";
				Click(button.transform.position);
				break;
		}
		return Screen();
	}

	void Click(Vector3 position)
	{
		Input.SetMousePosition(position);
		Input.PressMouse();
		// The press is held for one frame so scripts see it before the release; the 0.1 seconds
		// after let the release take effect.
		EngineLoop.Frame();
		Input.ReleaseMouse();
		EngineLoop.Run(0.1f);
	}

	void Drag(Vector3 from, Vector3 to)
	{
		Input.SetMousePosition(from);
		Input.PressMouse();
		EngineLoop.Frame();
		// Ten steps of a tenth of the way each end exactly on the target: from (0, 0) to (100,
		// -50) the mouse passes (10, -5), (20, -10) up to (100, -50), one frame apiece.
		for (int step = 1; step <= 10; step++)
		{
			Input.SetMousePosition(from + (to - from) * (step / 10f));
			EngineLoop.Frame();
		}
		Input.ReleaseMouse();
		EngineLoop.Run(0.1f);
	}

	static string OnOff(GameObject gameObject, string name)
	{
		return gameObject.activeInHierarchy ? " " + name : "";
	}

	static string Row(string title, IEnumerable<string> cells)
	{
		// A null cell prints as "-"; each cell is padded to 12 characters, and the padding after
		// the last cell is trimmed.
		return title + string.Join(" ", cells.Select(cell => (cell ?? "-").PadRight(12))).TrimEnd() + "\n";
	}

	static string Reels(SlotMachineViewBase view)
	{
		var text = new StringBuilder();
		// One row per slot, slot 2 first and slot 0 last, with one column per reel; a slot with no
		// current animation prints "-".
		for (int slot = 2; slot >= 0; slot--)
			text.Append(Row("  ", view.reels.Select(reel => reel.GetCurrentAnimationOnSymbol(slot) == null ? null : reel.GetCurrentAnimationOnSymbol(slot).name)));
		return text.ToString();
	}

	/// <summary>
	/// Page 2 of the pay table is the one nearer to the middle of the screen.
	/// </summary>
	bool PageTwo()
	{
		// The strict comparison makes a tie count as page 1; as built, page 1 is at (0, 768),
		// magnitude 768, and page 2 is at (2048, 0), magnitude 2048.
		return scene.winPlan2.transform.localPosition.magnitude < scene.winPlan1.transform.localPosition.magnitude;
	}

	/// <summary>
	/// The screen as text: states, labels, reels, buttons and whatever else shows.
	/// </summary>
	public string Screen()
	{
		var machine = SlotMachine.instance;
		var text = new StringBuilder();
		text.Append("UI " + UIManager.instance.UIManagerState + " | machine " + machine.state + (machine.debugMode ? " | debug mode" : "") + "\n");
		// pageOne is false whenever the pay table is hidden, so the labels under winPlan1 are then
		// left out of the list below.
		bool pageOne = PayTable.instance.isShown && !PageTwo();
		foreach (TextLabel label in LabelManager.instance.allLabels)
			if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text) && (pageOne || label.transform.parent != scene.winPlan1.transform))
				text.Append("  " + label.name + ": " + label.text + "\n");
		text.Append("Reels:\n" + Reels(SlotMachineView.instance));
		// The text after the tenth character gives the slot, so a "Red frame 2" under "Reel 4"
		// prints "reel 4 slot 2"; a name starting with "Big" prints the whole reel.
		var glows = SlotMachineView.instance.GetComponentsInChildren<Transform>().Where(t => t.name.Contains("Red frame"))
			.Select(t => t.parent.name.Replace("Reel ", "reel ") + (t.name.StartsWith("Big") ? " whole" : " slot " + t.name.Substring(10)));
		if (glows.Any())
			text.Append("Red glow: " + string.Join(", ", glows) + "\n");
		text.Append("Buttons:");
		foreach (var button in scene.buttons)
			if (button.Value.gameObject.activeInHierarchy)
				text.Append(" " + (button.Key == "Language2" ? "Language" : button.Key) + (button.Value.isDisabled ? "(off)" : ""));
		text.Append("\n");
		var lines = LineManager.instance;
		if (lines.gameObject.activeInHierarchy)
		{
			var shown = Enumerable.Range(0, 10).Where(i => lines.lines[i].gameObject.activeSelf).Select(i => (i + 1).ToString()).ToList();
			if (lines.scatterFrames.gameObject.activeSelf)
				shown.Add("scatter");
			int frames = lines.GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith("Frame") && t.name.EndsWith("(Clone)"));
			text.Append("Lines: " + string.Join(" ", shown) + (frames > 0 ? " | frames " + frames : "") + "\n");
		}
		var background = BackgroundView.instance;
		text.Append("Scenery " + (background.background.currentFrame == 1 ? "feature" : "normal")
			+ OnOff(background.featureGameBegin, "| feature begin banner") + OnOff(background.featureGameEnd, "| feature end banner")
			+ OnOff(background.smallBanner, "| small banner") + OnOff(background.winLimitBanner, "| win limit banner") + "\n");
		if (scene.featureView.gameObject.activeInHierarchy)
			text.Append(Row("Feature stages: ", scene.featureView.symbols.Select(symbol => symbol.currentAnimation.name)));
		if (Gamble.instance.gambleInProgress)
		{
			// History cards are read left to right by x; frames 0 to 3 print the matching letter
			// of "CDHS" and frame 4 prints "?".
			var history = scene.gambleHistory.GetComponentsInChildren<SpriteAnimation>().Where(card => card.name.StartsWith("SmallCard"))
				.OrderBy(card => card.transform.localPosition.x).Select(card => card.currentFrame == 4 ? "?" : "CDHS"[card.currentFrame].ToString());
			text.Append("Gamble: card " + (scene.bigCard.currentAnimation == null ? "-" : scene.bigCard.currentAnimation.name) + " | history " + string.Join("", history) + "\n");
		}
		if (PayTable.instance.isShown)
		{
			text.Append("Pay table page " + (pageOne ? 1 : 2) + "\n");
			if (!pageOne)
			{
				text.Append("Demo reels:\n" + Reels(WinPlanSlotMachineView.instance));
				if (scene.demoFeatureView.gameObject.activeInHierarchy)
					text.Append(Row("Demo stages: ", scene.demoFeatureView.symbols.Select(symbol => symbol.currentAnimation.name)));
			}
		}
		if (AudioSource.started.Count > 0)
			text.Append("Sounds: " + string.Join(" ", AudioSource.started) + "\n");
		AudioSource.started.Clear();
		return text.ToString();
	}
}
