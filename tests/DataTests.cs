/*
 * Drives the game through the Play harness and checks its data and its bridge to Android. The
 * tests cover how often the ad screen is called across result panels, and how notes take turns on
 * the two audio sources. They also cover coin totals sent as messages, the names each AndroidSdk
 * call forwards, and number cutting and screen scaling. Each test feeds scripted input, then reads
 * the recorded Calls, the Printed output or the UserData singleton.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests : Play {
	[Fact]
	public void EveryThirdResultPanelOfAnyModeCallsShowTableScreen() {
		// Two failed rounds and one arcade finish give three result panels, and only the third one
		// records showTableScreen.
		StartMode("playClassic");
		Swipe(false);
		Run("tap buttonBack");
		StartMode("playTime");
		Swipe(false);
		Run("tap buttonBack");
		Assert.DoesNotContain("showTableScreen(\"\")", Calls);
		StartMode("playArcade");
		// With no swipe, waiting 3 lets arcade end on a timeout so the finish panel appears.
		Run("wait 3");
		Assert.NotNull(GameObject.Find("panelFinishHighEN"));
		Assert.Single(Calls, "showTableScreen(\"\")");
	}

	[Fact]
	public void NotesGoInTurnOnTheTwoSourcesAndWrapAfterTheLast() {
		// Starting at 25, the three taps play sound_26 and then wrap to sound_1 and sound_2, as
		// the expected printout shows.
		UserData.getInstance().setEffectSoundNum(25);
		Run("tap goAD", "tap goAD", "tap goAD");
		Assert.Contains("sound piano/sound_26\nthis is onAD\nsound piano/sound_1\nthis is onAD\nsound piano/sound_2", Printed.Replace("\r", ""));
		AudioManagerScript audio = GameObject.Find("AudioManager").GetComponent<AudioManagerScript>();
		// The notes take turns on the sources, so after 26, 1, 2 the first source holds sound_2
		// and the second holds sound_1.
		Assert.Equal("piano/sound_2", audio.m_AudioMgr1.clip.name);
		Assert.Equal("piano/sound_1", audio.m_AudioMgr2.clip.name);
		AudioManagerScript.getInstance().playEffectError();
		Assert.Equal("piano/error", audio.m_AudioMgr2.clip.name);
	}

	[Fact]
	public void CoinsFromTheActivityAddUpAndNeverGoBelowZero() {
		GameObject android = GameObject.Find("androidToUnity");
		// GetCoin and GetCoinShare both add to one balance: 600 + 100 = 700.
		android.SendMessage("GetCoin", "600");
		android.SendMessage("GetCoinShare", "100");
		Assert.Equal(700, UserData.getInstance().getCoin());
		UserData.getInstance().minCoin(600);
		Assert.Equal(100, UserData.getInstance().getCoin());
		// 100 − 150 would be −50, but the balance stops at 0.
		UserData.getInstance().minCoin(150);
		Assert.Equal(0, UserData.getInstance().getCoin());
	}

	[Fact]
	public void EachAndroidSdkMethodReachesTheActivityUnderItsOwnName() {
		// Calls is cleared so that it holds only these ten calls, in order. Methods without an
		// argument forward an empty string.
		Calls.Clear();
		AndroidSdk.ShowAll();
		AndroidSdk.openShareGame("a");
		AndroidSdk.openBack();
		AndroidSdk.openMore();
		AndroidSdk.openReview();
		AndroidSdk.showDodingPay("b");
		AndroidSdk.showExitAD();
		AndroidSdk.showTableScreen();
		AndroidSdk.closeAdvertising();
		AndroidSdk.openSharePoint("c");
		Assert.Equal(new[] { "ShowAll(\"\")", "openShareGame(\"a\")", "openBack(\"\")", "openMore(\"\")", "openReview(\"\")", "showDodingPay(\"b\")", "showExitAD(\"\")", "showTableScreen(\"\")", "closeAdvertising(\"\")", "openSharePoint(\"c\")" }, Calls);
	}

	[Fact]
	public void InterceptFloatCutsToTwoDecimalsAndTheScreenFitsTheDesign() {
		// The value is cut, not rounded, so 12.3456 gives 12.34 rather than 12.35. Inputs with two
		// or fewer decimals stay as they are.
		Assert.Equal("12.34", CommonTools.interceptFloat("12.3456"));
		Assert.Equal("12.3", CommonTools.interceptFloat("12.3"));
		Assert.Equal("12", CommonTools.interceptFloat("12"));
		Assert.Equal(0.84375f, UIadaptation.getXY().x, 5);
		Assert.Equal(1f, UIadaptation.getXY().y);
		Assert.Equal(0.84375f, UIadaptation.getOnly(), 5);
		// On the default screen getOnly matches x, and after the screen is set to 1280×720 it
		// matches the new y.
		Screen.width = 1280;
		Screen.height = 720;
		Assert.Equal(0.375f, UIadaptation.getXY().y, 5);
		Assert.Equal(0.375f, UIadaptation.getOnly(), 5);
	}
}
