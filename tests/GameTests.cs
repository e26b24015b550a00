/*
 * Plays whole rounds of the classic, arcade and time modes through the Play harness. Each test
 * starts a mode, feeds correct or wrong swipes, finger phases, taps and waits, then checks the
 * panels, texts, sounds and records that result. Some tests run a second round to show that a
 * worse result keeps the stored record. Others check shared behaviour in all three modes: reading
 * a swipe from where it began, and the rocket's coin cost.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play {
	static void SwipeAll(int count) {
		for (int i = 0; i < count; i++) {
			Swipe();
		}
	}

	[Fact]
	public void ClassicThirtySwipesGiveANewBestThenASlowerGameKeepsIt() {
		StartMode("playClassic");
		// 29 correct swipes leave the counter at 1. The 30th ends the round with sound_26 and a
		// cheer, and shows the high panel.
		SwipeAll(29);
		Assert.Equal("1", Text("text_num"));
		Swipe();
		Assert.Equal("0", Text("text_num"));
		Assert.Contains("sound piano/sound_26", Printed);
		Assert.Contains("sound piano/cheer", Printed);
		Assert.NotNull(GameObject.Find("panelSuccessHighEN"));
		float best = UserData.getInstance().getClassicRecord();
		// The new record must lie between 10 and 30 and appear, cut by interceptFloat, on both
		// this-time and best texts.
		Assert.InRange(best, 10f, 30f);
		Assert.Equal(CommonTools.interceptFloat(best.ToString()), Text("thisTimeText"));
		Assert.Equal(Text("thisTimeText"), Text("bestTimeText"));
		Assert.Equal("100", Text("shareText"));
		Run("tap buttonYes");
		// Sharing sends "3,androidToUnity," followed by the record's default float string.
		Assert.Equal("openShareGame(\"3,androidToUnity," + best + "\")", Calls.Last());

		// The wait of 2 after the start touch makes the second round slower, so it shows the low
		// panel and the record stays.
		Run("tap buttonNo", "tap playClassic", "touch 360 640", "wait 2");
		SwipeAll(30);
		Assert.NotNull(GameObject.Find("panelSuccessLowEN"));
		Assert.Equal(best, UserData.getInstance().getClassicRecord());
		Assert.Equal(CommonTools.interceptFloat(best.ToString()), Text("bestTimeText"));
	}

	[Fact]
	public void ClassicWrongSwipeFailsAndTheFailPanelShowsTheBestOnlyOnceThereIsOne() {
		StartMode("playClassic");
		GameObject arrow = Arrow();
		int sprite = arrow.GetComponent<tk2dSprite>().spriteId;
		Swipe(false);
		Assert.Contains("sound piano/error", Printed);
		// A failed bNormal arrow turns into rNormalFail, and any other arrow turns into rSpotFail.
		Assert.Equal(sprite == (int)SpriteInt.bNormal ? (int)SpriteInt.rNormalFail : (int)SpriteInt.rSpotFail, arrow.GetComponent<tk2dSprite>().spriteId);
		Assert.NotNull(GameObject.Find("panelFailEN"));
		Assert.Equal("classicTitle", Sprite("title").Collection.spriteNames[Sprite("title").spriteId]);
		// With no record stored, the fail panel has no bestTimeText.
		Assert.Null(GameObject.Find("bestTimeText"));

		// Retry goes back through HelpControl, and a touch starts the game. After the next failure
		// the stored 12.5 is shown.
		UserData.getInstance().setClassicRecord(12.5f);
		Run("tap buttonRetry");
		Assert.NotNull(GameObject.Find("HelpControl"));
		Run("touch 360 640");
		Assert.NotNull(GameObject.Find("ClassicGameControl"));
		Swipe(false);
		Assert.Equal("12.5", Text("bestTimeText"));
	}

	[Fact]
	public void ArcadeEndsWhenAStepTimesOutAndKeepsTheHighestTime() {
		StartMode("playArcade");
		SwipeAll(3);
		Assert.DoesNotContain("error", Printed);
		// After 1.2 s with no swipe the step times out with the error sound. The panel only
		// appears after a further 1.5 s.
		Run("wait 1.2");
		Assert.Contains("sound piano/error", Printed);
		Assert.True(Arrow().transform.localScale.x > 0.85f);
		Assert.Null(GameObject.Find("panelFinishHighEN"));
		Run("wait 1.5");
		Assert.NotNull(GameObject.Find("panelFinishHighEN"));
		float best = UserData.getInstance().getArcadeRecord();
		// The arcade record, between 3 and 4, is the same value as the counter text.
		Assert.InRange(best, 3f, 4f);
		Assert.Equal(Text("text_num"), Text("thisTimeText"));
		Run("tap buttonYes");
		Assert.Equal("openShareGame(\"3,androidToUnity," + best + "\")", Calls.Last());

		Run("tap buttonNo", "tap playArcade", "touch 360 640");
		// A wrong first swipe here ends on the low finish panel, and the earlier record is kept.
		Swipe(false);
		Run("wait 1.5");
		Assert.NotNull(GameObject.Find("panelFinishLowEN"));
		Assert.Equal(best, UserData.getInstance().getArcadeRecord());
	}

	[Fact]
	public void TimeCountsTheSwipesUntilTheTimeRunsOut() {
		StartMode("playTime");
		// The time counter starts just under 30 and counts down while swipes happen.
		Assert.InRange(float.Parse(Text("text_num")), 29, 30);
		SwipeAll(2);
		Assert.InRange(float.Parse(Text("text_num")), 28, 29);
		Run("wait 29");
		// When time runs out the counter reads "0.0". The two swipes become the result and the
		// record, and they are shared as an integer.
		Assert.Equal("0.0", Text("text_num"));
		Assert.NotNull(GameObject.Find("panelTimeHighEN"));
		Assert.Equal("2", Text("thisTimeText"));
		Assert.Equal(2, UserData.getInstance().getTimeRecord());
		Run("tap buttonYes");
		Assert.Equal("openShareGame(\"3,androidToUnity,2\")", Calls.Last());
	}

	[Fact]
	public void TimeWrongSwipeShowsTheFailPanelWithTheTimeTitle() {
		// A preset record of 5 shows on the fail panel under the time title, and back returns to
		// HomeControl.
		UserData.getInstance().setTimeRecord(5);
		StartMode("playTime");
		Swipe(false);
		Assert.NotNull(GameObject.Find("panelFailEN"));
		Assert.Equal("timeTitle", Sprite("title").Collection.spriteNames[Sprite("title").spriteId]);
		Assert.Equal("5", Text("bestTimeText"));
		Run("tap buttonBack");
		Assert.NotNull(GameObject.Find("HomeControl"));
	}

	[Fact]
	public void TimeRunningOutAfterARocketStillShowsTheResult() {
		StartMode("playTime");
		GameObject.Find("androidToUnity").SendMessage("GetCoin", "600");
		// 600 coins pay for one rocket, which counts as three cleared arrows, so the result is 3.
		Run("tap button_rocket", "wait 30");
		Assert.NotNull(GameObject.Find("panelTimeHighEN"));
		Assert.Equal("3", Text("thisTimeText"));
		Assert.Equal(3, UserData.getInstance().getTimeRecord());
	}

	[Theory]
	[InlineData("playClassic")]
	[InlineData("playArcade")]
	[InlineData("playTime")]
	public void ASwipeBegunWhileTheArrowsSlideIsReadFromWhereItBegan(string mode) {
		StartMode(mode);
		int first = Turn(Arrow()), next = Turn(Arrow(1.764f));
		GameObject third = Arrow(3.36f);
		// The first arrow gets a clean swipe. The second swipe begins while the arrows still slide
		// and wanders a lot before it ends. It must still be read from where it began: no error,
		// and the third arrow becomes current.
		Finger(TouchPhase.Began, first, 0);
		Finger(TouchPhase.Moved, first, 200);
		Finger(TouchPhase.Ended, first, 200);
		Finger(TouchPhase.Began, next, -300);
		for (int i = 0; i < 20; i++) {
			Finger(TouchPhase.Moved, next, -200);
		}
		Finger(TouchPhase.Ended, next, -100);
		Run("wait 0.5");
		Assert.DoesNotContain("error", Printed);
		Assert.Same(third, Arrow());
	}

	[Theory]
	[InlineData("playClassic")]
	[InlineData("playArcade")]
	[InlineData("playTime")]
	public void RocketAsksForPaymentWhenShortOrClearsThreeArrowsForItsCoins(string mode) {
		StartMode(mode);
		GameObject arrow = Arrow();
		// With 0 coins the rocket only asks for payment and leaves the current arrow in place.
		Run("tap button_rocket");
		Assert.Equal("showDodingPay(\"androidToUnity\")", Calls.Last());
		Assert.Same(arrow, Arrow());
		Assert.Equal(0, UserData.getInstance().getCoin());

		GameObject.Find("androidToUnity").SendMessage("GetCoin", "1200");
		// Two taps with 1200 coins leave 600, so only one tap is charged.
		Run("tap button_rocket", "tap button_rocket");
		Assert.Equal(600, UserData.getInstance().getCoin());
		Assert.NotNull(GameObject.Find("boom"));
		Run("wait 1");
		// The rocket leaves three eGO objects and removes the old arrow. In classic the counter
		// drops from 30 to 27.
		Assert.Equal(3, Engine.objects.Count(o => o.name == "eGO"));
		Assert.DoesNotContain(arrow, Engine.objects);
		if (mode == "playClassic") {
			Assert.Equal("27", Text("text_num"));
		}
		// After the rocket, the next arrow still accepts a correct swipe without failing.
		Swipe();
		Assert.DoesNotContain("error", Printed);
		Assert.Null(GameObject.Find("panelFailEN"));
	}
}
