using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the player afresh for each test, on a fresh install's data, and keeps what it prints.
/// </summary>
public abstract class Play : IDisposable {
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Play() {
		Console.SetOut(output);
		UserData data = UserData.getInstance();
		data.setCoin(0);
		data.setEffectSoundNum(0);
		data.setClassicRecord(10000);
		data.setArcadeRecord(0);
		data.setTimeRecord(0);
		Exchange.gameCount = 0;
		Program.Start();
	}

	public void Dispose() {
		Console.SetOut(console);
	}

	protected string Printed {
		get { return output.ToString(); }
	}

	protected static List<string> Calls {
		get { return AndroidJavaObject.calls; }
	}

	protected static void Run(params string[] commands) {
		foreach (string command in commands) {
			Program.Run(command);
		}
	}

	protected static string Text(string name) {
		return GameObject.Find(name).GetComponent<tk2dTextMesh>().text;
	}

	protected static tk2dSprite Sprite(string name) {
		return GameObject.Find(name).GetComponent<tk2dSprite>();
	}

	/// <summary>
	/// The arrow in a slot (the current one unless another height is given), as a player sees it.
	/// </summary>
	protected static GameObject Arrow(float y = -0.54f) {
		return Engine.objects.Single(o => o.name == "eGO" && Math.Abs(o.transform.localPosition.y - y) < 0.01f);
	}

	/// <summary>
	/// The right way to swipe an arrow (0 right, 1 up, 2 left, 3 down): a normal arrow the way it
	/// points, a spot arrow the opposite way.
	/// </summary>
	protected static int Turn(GameObject arrow) {
		return ((int)arrow.transform.eulerAngles.z / 90 + (arrow.GetComponent<tk2dSprite>().spriteId == (int)SpriteInt.bSpot ? 2 : 0)) % 4;
	}

	/// <summary>
	/// Swipes the current arrow the right way, or the wrong way.
	/// </summary>
	protected static void Swipe(bool right = true) {
		Program.Run("swipe " + new[] { "right", "up", "left", "down" }[(Turn(Arrow()) + (right ? 0 : 2)) % 4]);
	}

	/// <summary>
	/// One frame with the finger at the screen's centre moved the given distance along a way.
	/// </summary>
	protected static void Finger(TouchPhase phase, int way, float distance) {
		Engine.Frame(KeyCode.None, new Touch { phase = phase, position = new Vector2(360 + distance * new[] { 1, 0, -1, 0 }[way], 640 + distance * new[] { 0, 1, 0, -1 }[way]) });
	}

	protected static void StartMode(string button) {
		Run("tap " + button, "touch 360 640");
	}
}
