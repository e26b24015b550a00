/*
 * Checks the home and help screens through the player's own commands. Each test starts from a
 * fresh boot on the home scene, taps buttons or touches the screen, and then asserts on the
 * objects found, their layout, the calls made on the activity and the sounds printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : Play {
	[Fact]
	public void BootLoadsHomeAndKeepsItsObjectsAndTheBackKey() {
		Assert.NotNull(GameObject.Find("HomeControl"));
		// A mode button loads help, and the audio manager from boot outlives that load.
		Run("tap playClassic");
		Assert.NotNull(GameObject.Find("HelpControl"));
		Assert.NotNull(GameObject.Find("AudioManager"));
		Run("back");
		// Back, pressed on the help scene, must end with the exit call.
		Assert.Equal("showExitAD(\"\")", Calls.Last());
	}

	[Fact]
	public void HomeLaysOutItsButtonsAndEachReachesItsAction() {
		// The first call is made during boot, before any tap.
		Assert.Equal("ShowAll(\"\")", Calls[0]);
		Vector3 google = GameObject.Find("goGoogleG").transform.localPosition;
		Assert.Equal(-1.92375f, google.x, 4);
		Assert.Equal(-3.3f, google.y, 4);
		Assert.Equal(1.92375f, GameObject.Find("goAD").transform.localPosition.x, 4);
		Assert.Equal(0.84375f, GameObject.Find("goTitle").transform.localScale.x, 4);
		Run("tap goGoogleG", "tap goRank", "tap goGood", "tap goAD");
		// After the boot call, four taps must give exactly these three calls.
		Assert.Equal(new[] { "openShareGame(\"3,androidToUnity\")", "openBack(\"\")", "openReview(\"\")" }, Calls.Skip(1));
		Assert.Contains("sound piano/sound_1", Printed);
	}

	[Theory]
	[InlineData("playClassic", 0, "help_classic")]
	[InlineData("playArcade", 1, "help_arcade")]
	[InlineData("playTime", 2, "help_time")]
	public void EachModeButtonOpensHelpWithItsWord(string button, int mode, string word) {
		Run("tap " + button);
		Assert.Equal(mode, Exchange.nextMode);
		Assert.Equal(word, Sprite("word").Collection.spriteNames[Sprite("word").spriteId]);
		Assert.Contains("sound piano/sound_1", Printed);
	}

	[Fact]
	public void HelpLaysOutItsRowsAnimatesAndStartsOnATouchAboveTheBottom() {
		Run("tap playClassic");
		float[] rows = new[] { "positive", "eNormal", "negative", "eSpot", "word", "startButton" }.Select(n => GameObject.Find(n).transform.localPosition.y).ToArray();
		// The rows must run from top to bottom in the listed order.
		Assert.Equal(rows.OrderByDescending(y => y), rows);
		GameObject start = GameObject.Find("startButton");
		float hand = GameObject.Find("hand").transform.localPosition.x;
		float smallest = 9, largest = 0;
		// Forty waits of 0.1 s make 4 s, 240 frames, long enough to catch the start button's scale
		// at both ends of its ping-pong.
		for (int i = 0; i < 40; i++) {
			Run("wait 0.1");
			smallest = System.Math.Min(smallest, start.transform.localScale.x);
			largest = System.Math.Max(largest, start.transform.localScale.x);
		}
		Assert.NotEqual(hand, GameObject.Find("hand").transform.localPosition.x);
		Assert.Equal(0.84375f, smallest, 2);
		Assert.Equal(1.4f, largest, 2);
		// A tween asked for again with the same arguments is dropped, so only one must be running.
		Assert.Single(start.components.OfType<iTween>());
		// A touch near the bottom edge must not start the game; the one at the centre must, with a
		// count of 30 and three arrows.
		Run("touch 360 100");
		Assert.NotNull(GameObject.Find("HelpControl"));
		Run("touch 360 640");
		Assert.Equal("30", Text("text_num"));
		Assert.Equal(3, Engine.objects.Count(o => o.name == "eGO"));
	}
}
