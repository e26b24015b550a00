// The start: does the host's part that the Unity player would do. It sets the screen, fills the
// scene table, builds the boot scene, runs the frames and takes typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		Start();
		string line;
		// ReadLine returns null at the end of input, so a piped list of commands plays out in
		// order and the program then exits.
		while ((line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	public static void Start() {
		// Fill must come before any frame runs, because a pending level load looks its name up in
		// the scene table; the 30 frames of Wait then run the boot scripts' Start and any load
		// they ask for.
		Engine.Reset();
		Screen.width = 720;
		Screen.height = 1280;
		Scenes.Fill();
		Scenes.Boot();
		Wait(0.5f);
	}

	/// <summary>
	/// One command; each input command is followed by 0.5 s of game time.
	/// </summary>
	public static void Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
		case "tap":
			// Find only matches active objects, and a second word must be given.
			tk2dButton button = GameObject.Find(words[1])?.GetComponent<tk2dButton>();
			if (button == null) {
				Console.WriteLine("no button " + words[1]);
				return;
			}
			button.Click();
			break;
		case "touch":
			Vector2 at = new Vector2(Number(words[1]), Number(words[2]));
			// Began and Ended fall in two frames at the same point, so scripts see a touch with no
			// movement.
			Engine.Frame(KeyCode.None, new Touch { phase = TouchPhase.Began, position = at });
			Engine.Frame(KeyCode.None, new Touch { phase = TouchPhase.Ended, position = at });
			break;
		case "swipe":
			// The way's index picks a sign from each table: on a 720 by 1280 screen, "up" gives i
			// = 1, so the finger goes from (360, 640) to (360, 840).
			Vector2 from = new Vector2(Screen.width / 2, Screen.height / 2);
			int i = Array.IndexOf(new[] { "right", "up", "left", "down" }, words[1]);
			if (i < 0) {
				Console.WriteLine("swipe up, down, left or right");
				return;
			}
			Vector2 to = new Vector2(from.x + 200 * new[] { 1, 0, -1, 0 }[i], from.y + 200 * new[] { 0, 1, 0, -1 }[i]);
			Engine.Frame(KeyCode.None, new Touch { phase = TouchPhase.Began, position = from });
			Engine.Frame(KeyCode.None, new Touch { phase = TouchPhase.Moved, position = to });
			Engine.Frame(KeyCode.None, new Touch { phase = TouchPhase.Ended, position = to });
			break;
		case "back":
			// GetKeyDown reports Escape only during this one frame.
			Engine.Frame(KeyCode.Escape);
			break;
		case "wait":
			Wait(Number(words[1]));
			// wait and look return early: wait would double its time, and look prints without
			// moving time on.
			return;
		case "look":
			foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy)) {
				Console.WriteLine(Describe(go));
			}
			return;
		default:
			Console.WriteLine("commands: tap NAME, touch X Y, swipe up|down|left|right, back, wait SECONDS, look");
			return;
		}
		// Only tap, touch, swipe and back reach this half second.
		Wait(0.5f);
	}

	public static void Wait(float seconds) {
		// At 60 frames a second, with the count rounded: 0.5 gives 30 frames and 0.1 gives 6; zero
		// or a negative number runs none.
		for (int frame = (int)Math.Round(seconds * 60); frame > 0; frame--) {
			Engine.Frame();
		}
	}

	static float Number(string word) {
		// The invariant culture makes "0.5" parse the same whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static string Describe(GameObject go) {
		tk2dSprite sprite = go.GetComponent<tk2dSprite>();
		tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
		Transform t = go.transform;
		// The sprite's name is found by its id in its collection; the text is added only when the
		// object has a text mesh.
		return go.name
			+ (sprite == null ? "" : " sprite " + sprite.Collection.spriteNames[sprite.spriteId])
			+ " rotation " + t.eulerAngles.z + " position " + t.localPosition + " scale " + t.localScale
			+ (text == null ? "" : " text \"" + text.text + "\"");
	}
}
