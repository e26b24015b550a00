// The scenes, built in code with the object names and fields that the scripts look up (scene files
// are not written). The art is missing: a sprite is only its name, a renderer only its size.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Scenes {
	/// <summary>
	/// Ids 0 to 6 are named from SpriteInt by value, and a value with no member gets an empty name,
	/// so an arrow's id stays equal to its SpriteInt value.
	/// </summary>
	static readonly tk2dSpriteCollectionData arrows = new tk2dSpriteCollectionData { spriteNames = Enumerable.Range(0, 7).Select(id => Enum.GetName(typeof(SpriteInt), id) ?? "").ToArray() };
	/// <summary>
	/// A sprite's id here is its position in the array, as SetSprite by name finds it.
	/// </summary>
	static readonly tk2dSpriteCollectionData help = new tk2dSpriteCollectionData { spriteNames = new[] { "hand", "help_start", "help_positive_red", "help_positive_black", "help_negative_red", "help_negative_black", "help_classic", "help_arcade", "help_time" } };
	static readonly tk2dSpriteCollectionData titles = new tk2dSpriteCollectionData { spriteNames = new[] { "classicTitle", "timeTitle" } };

	public static void Fill() {
		// Each entry builds its scene afresh whenever a level of that name is loaded; the three
		// game modes share Game and differ in their control, panel type and control name.
		Engine.scenes["home"] = Home;
		Engine.scenes["help"] = Help;
		Engine.scenes["classicGame"] = () => Game<ClassicGameScript, PanelSuccessScript>("ClassicGameControl");
		Engine.scenes["arcadeGame"] = () => Game<ArcadeGameScript, PanelArcadeScript>("ArcadeGameControl");
		Engine.scenes["timeGame"] = () => Game<TimeGameScript, PanelTimeScript>("TimeGameControl");
	}

	public static void Boot() {
		// These boot objects are built once, outside the scene table; each script's Awake runs as
		// it is added.
		Make("androidToUnity").AddComponent<androidToUnityScript>();
		GameObject audio = Make("AudioManager");
		AudioManagerScript manager = audio.AddComponent<AudioManagerScript>();
		manager.m_AudioMgr1 = audio.AddComponent<AudioSource>();
		manager.m_AudioMgr2 = audio.AddComponent<AudioSource>();
	}

	static void Home() {
		GameObject control = Make("HomeControl");
		HomeControlScript home = control.AddComponent<HomeControlScript>();
		// Wire needs each object's name to match a public field of the script exactly, or GetField
		// finds nothing and setting the value fails.
		Wire(home, Button("goGoogleG", control, "onGoogleG"), Button("goRank", control, "onRank"), Button("goGood", control, "onGood"), Button("goAD", control, "onAD"), Make("goTitle", null, 0, 3));
		home.ca = Make("anchor").AddComponent<tk2dCameraAnchor>();
		// The play buttons are not wired; they sit at heights 1, 0 and -1 and send their message
		// to the control.
		Button("playClassic", control, "onPlayClassic", null, 0, 1);
		Button("playArcade", control, "onPlayArcade", null, 0, 0);
		Button("playTime", control, "onPlayTime", null, 0, -1);
	}

	static void Help() {
		Make("HelpControl").AddComponent<HelpControlScript>();
		GameObject panel = Make("panelHelp");
		// Each height becomes the size of the sprite's renderer bounds, since the art is missing.
		Wire(panel.AddComponent<PanelHelpScript>(),
			Sprite("hand", help, "hand", panel, 0, 0, 1),
			Sprite("startButton", help, "help_start", panel, 0, -4.2f, 1.2f),
			Sprite("positive", help, "help_positive_black", panel, 0, 3.5f, 1.4f),
			Sprite("negative", help, "help_negative_black", panel, 0, 0, 1.4f),
			Sprite("eNormal", arrows, "bNormal", panel, 0, 0, 1.2f),
			Sprite("eSpot", arrows, "bSpot", panel, 0, 0, 1.2f),
			Sprite("word", help, "help_classic", panel, 0, 0, 0.8f));
	}

	/// <summary>
	/// A game scene: its control, the counter, the rocket button, the arrow and boom prefabs, and a
	/// result panel prefab for each of the control's panel fields.
	/// </summary>
	static void Game<T, TPanel>(string name) where T : MonoBehaviour, new() where TPanel : MonoBehaviour, new() {
		GameObject control = Make(name);
		T script = control.AddComponent<T>();
		// The arrow and the boom become prefabs at once, so they are out of the scene until the
		// script instantiates them.
		Wire(script, Text("text_num", null, 0, 5.2f), Button("button_rocket", control, "onRocket", null, 2.8f, 5.2f), Engine.Prefab(Sprite("eGO", arrows, "bNormal", null, 0, 0, 1.6f)), Engine.Prefab(Make("boom")));
		// Each public field whose name starts with "panel" gets a panel prefab named after it:
		// names starting "panelFail" get the fail panel and its parts, the rest the mode's own
		// panel type.
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.Name.StartsWith("panel"))) {
			Wire(script, f.Name.StartsWith("panelFail") ? Panel<PanelFailScript>(f.Name, "bestTimeText", "bestTimeSprite", "title", "buttonBack", "buttonRetry") : Panel<TPanel>(f.Name, "thisTimeText", "bestTimeText", "shareText", "buttonYes", "buttonNo"));
		}
	}

	static GameObject Panel<T>(string name, params string[] parts) where T : MonoBehaviour, new() {
		GameObject panel = Make(name);
		// Parts go down from height 2, one unit each: five parts sit at 2, 1, 0, -1 and -2. A
		// button sends "on" plus its name with the first letter raised to the panel, so
		// "buttonBack" sends "onButtonBack"; names ending in "Text" get a text mesh, "title" a
		// sprite, and any other name a plain object.
		Wire(panel.AddComponent<T>(), parts.Select((part, i) =>
			part.StartsWith("button") ? Button(part, panel, "on" + char.ToUpper(part[0]) + part.Substring(1), panel, 0, 2 - i)
			: part.EndsWith("Text") ? Text(part, panel, 0, 2 - i)
			: part == "title" ? Sprite(part, titles, "classicTitle", panel, 0, 2 - i, 1)
			: Make(part, panel, 0, 2 - i)).ToArray());
		// Prefab runs after wiring and takes the children out of the scene with the panel.
		return Engine.Prefab(panel);
	}

	/// <summary>
	/// Sets each script field named like one of the objects to that object.
	/// </summary>
	static void Wire(MonoBehaviour script, params GameObject[] parts) {
		foreach (GameObject part in parts) {
			// Only public fields are found, and a part with the same name as an earlier one sets
			// the same field again.
			script.GetType().GetField(part.name).SetValue(script, part);
		}
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		// An object left without a parent is a root, and roots are what a level load removes
		// unless they are kept.
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Button(string name, GameObject target, string message, GameObject parent = null, float x = 0, float y = 0) {
		GameObject go = Make(name, parent, x, y);
		tk2dButton button = go.AddComponent<tk2dButton>();
		// A click sends the message to every script on the target object.
		button.targetObject = target;
		button.messageName = message;
		return go;
	}

	static GameObject Text(string name, GameObject parent, float x, float y) {
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<tk2dTextMesh>();
		return go;
	}

	static GameObject Sprite(string name, tk2dSpriteCollectionData collection, string sprite, GameObject parent, float x, float y, float height) {
		GameObject go = Make(name, parent, x, y);
		tk2dSprite s = go.AddComponent<tk2dSprite>();
		s.Collection = collection;
		// SetSprite by name stores the name's position in the collection, or -1 when the name is
		// absent.
		s.SetSprite(sprite);
		// The bounds form a square of the given height, with zero depth.
		go.AddComponent<Renderer>().bounds = new Bounds { size = new Vector3(height, height, 0) };
		return go;
	}
}
