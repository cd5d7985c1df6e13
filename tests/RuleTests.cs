/*
 * Checks single rules, mostly by calling components directly on a freshly opened scene, with a few
 * short runs through Play's commands.
 */
using System.IO;
using UnityEngine;
using Xunit;

// the rules the jobs rest on; fading (n*n, floor(sqrt n), 99999), the end when nothing is left
// and Quit in a game are caught by the job tests CellsCutOffFromTheEdgeFadeForPointsAndCuts,
// NothingLeftToCutEndsTheGameWithBonusRankAndNewRecord and QuitEndsTheRunOrTheGame
public class RuleTests : Play {
	[Fact]
	public void HighScoreTablePlacesScoresAndAFileOfAnotherLengthClearsIt() {
		HighScoreTable theTable = new HighScoreTable(8);
		theTable.ClearTable();
		Assert.False(theTable.TestScore(0));
		Assert.Equal((-1, 0), theTable.GetUpdate());
		// 800 down to 100 fills all eight places; a second 500 goes in below the first, at index
		// 4, pushing 100 out, and 200, equal to the lowest, stays out.
		for( int theScore = 800; 0 < theScore; theScore -= 100 ) {
			Assert.True(theTable.TestScore(theScore));
		}
		Assert.True(theTable.TestScore(500));
		Assert.Equal((4, 500), theTable.GetUpdate());
		Assert.Equal(new[] { 500, 400, 200 }, new[] { theTable[3], theTable[5], theTable[7] });
		Assert.False(theTable.TestScore(200));
		Assert.Equal((-1, 0), theTable.GetUpdate());

		// Sixteen bytes, not the 17 the table writes, are not taken as a table, so Record1 shows
		// dashes.
		File.WriteAllBytes(Path.Combine(itsFolder, "UserData.bin"), new byte[] { 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255 });
		Open();
		Do("press RecordButton", "wait 1");
		Assert.Equal("-----", Digits("Record1"));
	}

	[Fact]
	public void CutChainStopsAtAGapAndOpensTheOtherNeighbours() {
		StartGame();
		// The fourth arrow points back at the already cut (0,5), so the chain stops there; nothing
		// is enclosed and one cut is used.
		Arrows("0 5 R, 1 5 U, 1 6 L, 0 6 D");
		Do("click 0 5", "wait 1");
		foreach( (int, int) theCut in new[] { (0, 5), (1, 5), (1, 6), (0, 6) } ) {
			Assert.Contains("hidden", Cell(theCut.Item1, theCut.Item2));
		}
		foreach( (int, int) theOpened in new[] { (0, 4), (1, 4), (2, 5), (2, 6), (1, 7), (0, 7) } ) {
			Assert.Contains("collider", Cell(theOpened.Item1, theOpened.Item2));
		}
		Assert.Equal("19", Digits("RemainDisplay"));
	}

	[Fact]
	public void CutsRunningOutBlinkTheLastThreeAndEndTheGame() {
		StartGame();
		// Each click on row 19 with an up arrow leads off the field and uses one cut; after the
		// 17th, 3 are left, the alarm sounds and that digit blinks. Ending a game scoring 0 brings
		// three alarms, no record panel and no UserData.bin.
		for( int x = 0; x < 20; x++ ) {
			SetArrow(x, 19, 0);
			Do("click " + x + " 19");
			if( x == 16 ) {
				Until(() => itsOutput.ToString().Contains("sound Alart"));
				Assert.Equal(" 3", Digits("RemainDisplay"));
				Assert.Contains("Digit2 sprite 127,258,40,60 hidden", Player.Show("RemainDisplay"));
			}
			Do("wait 0.2");
		}
		Until(() => Player.Show("StartButton").Contains("60,60 interactable"));
		Assert.Equal(3, itsOutput.ToString().Split("sound Alart").Length - 1);
		Assert.Contains("sound End", itsOutput.ToString());
		Assert.DoesNotContain("RecordPanel", Player.Show("RecordPanel"));
		Assert.False(File.Exists(Path.Combine(itsFolder, "UserData.bin")));
	}

	[Fact]
	public void ResultRanksStepAt5000And10000And20000And40000() {
		ResultAction theResult = Find<ResultAction>("Result");
		// Each score sits just below or at a boundary; the rank sprite's y is 1 + rank * 50.
		int[] theScores = { 4999, 5000, 9999, 10000, 19999, 20000, 39999, 40000 };
		int[] theRanks = { 0, 1, 1, 2, 2, 3, 3, 4 };
		for( int i = 0; i < theScores.Length; i++ ) {
			theResult.ShowResult(theScores[i], () => { });
			Assert.Contains("RankDisplay sprite 2," + (1 + theRanks[i] * 50) + ",252,48", Player.Show("RankDisplay"));
		}
	}

	[Fact]
	public void AudioVolumeCurveEndsClampAndSaveOnlyUnderAKey() {
		AudioVolumeManager theManager = Find<AudioVolumeManager>("Setting");
		// Positions clamp to 0..1000, whose ends give volumes 0 and 1; LinearToPosition turns the
		// volume for 300 back into 300.
		theManager.SetVolumePosition(-5);
		Assert.Equal(0, theManager.RefVolumePosition());
		Assert.Equal(0, AudioListener.volume);
		theManager.SetVolumePosition(1200);
		Assert.Equal(1000, theManager.RefVolumePosition());
		Assert.Equal(1, AudioListener.volume, 5);
		theManager.SetVolumePosition(300);
		Assert.Equal(300, theManager.LinearToPosition(AudioListener.volume));

		// A manager whose itsPrefsKey is empty saves nothing; one frame runs first so the new
		// component takes part in the loop before SavePrefs.
		AudioVolumeManager theKeyless = new GameObject("Keyless").AddComponent<AudioVolumeManager>();
		Set(theKeyless, "itsPrefsKey", "");
		EngineLoop.RunFrame();
		theKeyless.SavePrefs();
		Assert.Equal(-1, PlayerPrefs.GetInt("", -1));
	}

	[Fact]
	public void FaderDeniesAFadeInTheWrongPhaseAndStillCallsBack() {
		int theCalls = 0;
		// After Open the fader has already faded in, so FadeIn and FadeColor are denied with a log
		// line and call back at once.
		GlobalFader.FadeIn(0.1f, () => theCalls++);
		GlobalFader.FadeColor(0.1f, Color.red, () => theCalls++);
		Assert.Equal(2, theCalls);
		Assert.Contains("GlobalFader: FadeIn denied", itsOutput.ToString());
		Assert.Contains("GlobalFader: FadeColor denied", itsOutput.ToString());
		// The first FadeOut is taken and calls back when done; the second, during it, is denied
		// and calls back at once, so the count is 3, then 4.
		GlobalFader.FadeOut(0.1f, () => theCalls++);
		GlobalFader.FadeOut(0.1f, () => theCalls++);
		Assert.Equal(3, theCalls);
		Until(() => theCalls == 4);
		Assert.Matches("GlobalFader none color [0-9.,]+ collider", Player.Show("GlobalFader"));
	}

	[Fact]
	public void NumberDisplayBlanksOnlyLeadingZerosAndShowsDashesOnReset() {
		NumberDisplay theDisplay = Find<NumberDisplay>("ScoreDisplay");
		// Only the leading zero of 1005 is blank; the inner zeros stay.
		theDisplay.SetValue(1005);
		Assert.Equal(" 1005", Digits("ScoreDisplay"));
		theDisplay.ResetValue();
		Assert.Equal("-----", Digits("ScoreDisplay"));
	}

	[Fact]
	public void DispatcherClicksOnlyWhenActiveAndReleasedOverThePressedCell() {
		StartGame();
		MouseClickDispatcher theDispatcher = Find<MouseClickDispatcher>("GameMaster");
		theDispatcher.SetActive(false);
		Do("click 0 5");
		theDispatcher.SetActive(true);
		// The button is held over (0,5) for a frame, so the click at (0,6) ends a press begun on
		// another cell and cuts nothing.
		Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(0, 5, 0)), true);
		EngineLoop.RunFrame();
		Do("click 0 6");
		Assert.Equal("20", Digits("RemainDisplay"));
		Do("click 0 5");
		Assert.Equal("19", Digits("RemainDisplay"));
	}
}
