/*
 * Plays MainScene as a player would, through Play's press, click, slide and wait commands, in the
 * test's own data folder. It checks what Player.Show prints for named objects, the digits of
 * number displays, the console lines for sounds and the saved UserData.bin. Games start with
 * StartGame, and Arrows fixes arrow directions so each cut takes a known path.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class JobTests : Play {
	[Fact]
	public void OpenShowsTheReadyScreenWithRecordsAndVolumeOfAnEarlierRun() {
		HighScoreTable theTable = new HighScoreTable(8);
		theTable.ClearTable();
		theTable.TestScore(1234);
		File.WriteAllBytes(Path.Combine(itsFolder, "UserData.bin"), theTable.MakeByteArrey(17));
		PlayerPrefs.SetInt("AudioVolume", 500);
		Open();
		string theScreen = Player.Show(null);
		foreach( string theButton in new[] { "Quit", "Help", "Record", "Start", "Audio", "WinSize" } ) {
			Assert.Matches(theButton + "Button sprite [0-9,]+ interactable", theScreen);
		}
		Assert.Contains("FieldFrameUR sprite 26,101,23,23", theScreen);
		Assert.Contains("GameTitle sprite 2,450,252,60", theScreen);
		Assert.Contains("Label sprite 2,194,28,60", theScreen);
		Assert.Contains("Version \"1.0\"", theScreen);
		Assert.Contains("GlobalFader none hidden", theScreen);
		// The stored position 500 gives a listener volume of 0.09, not 0.5, so the position passes
		// through a curve.
		Assert.Contains("volume 0.09\n", theScreen);
		Do("press RecordButton", "wait 1");
		Assert.Equal(" 1234", Digits("Record1"));
	}

	[Fact]
	public void StartPlacesTheFieldWithOnlyTheEdgeOpen() {
		StartGame();
		// Cell i is (i % 20, i / 20) on the 20 by 20 field; at the start only the 76 edge cells
		// have a collider.
		for( int i = 0; i < 400; i++ ) {
			string theCell = Cell(i % 20, i / 20);
			Assert.DoesNotContain("hidden", theCell);
			Assert.Contains("GameCellArrow sprite 1,51,48,48 color 0,0,0,1", theCell);
			bool isEdge = i % 20 == 0 || i % 20 == 19 || i / 20 == 0 || i / 20 == 19;
			Assert.Equal(isEdge, theCell.Contains("collider"));
		}
		Assert.Equal("20", Digits("RemainDisplay"));
		Assert.Equal("    0", Digits("ScoreDisplay"));
		Assert.Contains("sound Start 1", itsOutput.ToString());
	}

	[Fact]
	public void ClickCutsAlongTheArrowsAndOpensTheOtherNeighbours() {
		StartGame();
		// The chain goes right twice, up to (2,6), then left three times off the field; it
		// encloses no cell, so the click uses one cut, 20 to 19.
		Arrows("0 5 R, 1 5 R, 2 5 U, 2 6 L, 1 6 L, 0 6 L");
		Do("click 0 5");
		Assert.Contains("color 1,0,0,1", Cell(0, 5));
		Assert.Equal("19", Digits("RemainDisplay"));
		// A second click while the first cut is still running neither removes (0,10) nor uses a
		// cut.
		Do("click 0 10", "wait 1");
		Assert.DoesNotContain("hidden", Cell(0, 10));
		Assert.Equal("19", Digits("RemainDisplay"));
		foreach( (int, int) theCut in new[] { (0, 5), (1, 5), (2, 5), (2, 6), (1, 6), (0, 6) } ) {
			Assert.Contains("hidden", Cell(theCut.Item1, theCut.Item2));
		}
		// Each cut cell's neighbours off the chain get a collider, but (3,4), touching (2,5) only
		// at a corner, does not.
		foreach( (int, int) theOpened in new[] { (1, 4), (2, 4), (3, 5), (3, 6), (2, 7), (1, 7) } ) {
			Assert.Contains("collider", Cell(theOpened.Item1, theOpened.Item2));
		}
		Assert.DoesNotContain("collider", Cell(3, 4));
	}

	[Fact]
	public void CellsCutOffFromTheEdgeFadeForPointsAndCuts() {
		StartGame();
		// The arrows ring the 2 by 2 block (1..2, 1..2); its four cells fade for 4 * 4 = 16 points
		// and floor(sqrt 4) = 2 more cuts, so remain is 20 - 1 + 2 = 21.
		Arrows("1 0 R, 2 0 R, 3 0 U, 3 1 U, 3 2 U, 3 3 L, 2 3 L, 1 3 L, 0 3 D, 0 2 D, 0 1 L");
		Do("click 1 0", "wait 3");
		Assert.Equal("   16", Digits("ScoreDisplay"));
		Assert.Equal("21", Digits("RemainDisplay"));
		Assert.Contains("sound Fade 0.04", itsOutput.ToString());
		foreach( (int, int) theFaded in new[] { (1, 1), (2, 1), (1, 2), (2, 2) } ) {
			Assert.Contains("hidden", Cell(theFaded.Item1, theFaded.Item2));
		}
		Assert.DoesNotContain("hidden", Cell(4, 1));
	}

	[Fact]
	public void NothingLeftToCutEndsTheGameWithBonusRankAndNewRecord() {
		StartGame();
		// Each pass sets one cell on each side, so all 76 edge cells form a ring leading back to
		// the clicked (1,0); the 324 enclosed cells give 324 * 324 points, capped at 99999, and
		// floor(sqrt 324) = 18 cuts, so remain is 37.
		for( int i = 1; i < 20; i++ ) {
			Arrows($"{i} 0 L, 0 {i - 1} U, {i - 1} 19 R, 19 {i} D");
		}
		Do("click 1 0");
		Until(() => Digits("ScoreDisplay") == "99999");
		Assert.Equal("37", Digits("RemainDisplay"));
		Until(() => Player.Show("RankDisplay").Contains("RankDisplay sprite 2,201,252,48"));
		// The saved 100036 is 99999 + 37, the count left on RemainDisplay; five digits show 00036
		// with its inner zeros, and rank sprite y 201 is 1 + 4 * 50, the top rank.
		Assert.Equal("00036", Digits("ScoreDisplay"));
		Assert.Contains("sound End 1", itsOutput.ToString());
		Until(() => Player.Show("RecordMark").Contains("RecordMark sprite"));
		Assert.Contains("RecordMsg sprite", Player.Show("RecordMsg"));
		Assert.DoesNotContain("ResultDisplay", Player.Show("ResultDisplay"));
		Assert.Equal("00036", Digits("Record1"));
		HighScoreTable theSaved = new HighScoreTable(8);
		theSaved.LoadByteArrey(File.ReadAllBytes(Path.Combine(itsFolder, "UserData.bin")), 17);
		Assert.Equal(100036, theSaved[0]);
	}

	[Fact]
	public void QuitEndsTheRunOrTheGame() {
		// On the ready screen Quit ends the app; in a game the first Quit sets remain to 0, and a
		// second Quit keeps Start disabled for some frames before the app ends.
		Do("press QuitButton", "wait 1");
		Assert.True(EngineLoop.hasQuit);
		Open();
		StartGame();
		Do("press QuitButton");
		Assert.Equal(" 0", Digits("RemainDisplay"));
		Do("press QuitButton", "wait 1");
		Assert.False(EngineLoop.hasQuit);
		Assert.Contains("StartButton sprite 258,194,60,60 not interactable", Player.Show("StartButton"));
		Until(() => EngineLoop.hasQuit);
	}

	[Fact]
	public void HelpShowsItsPagesByTab() {
		Do("press HelpButton", "wait 1");
		string thePanel = Player.Show("HelpPanel");
		Assert.Contains("HelpContent sprite 1,544,510,480", thePanel);
		Assert.Contains("PageButton1 sprite 354,322,28,28 not interactable", thePanel);
		Do("press PageButton4");
		thePanel = Player.Show("HelpPanel");
		Assert.Contains("HelpContent sprite 513,64,510,480", thePanel);
		Assert.Contains("PageButton4 sprite 354,322,28,28 not interactable", thePanel);
		Assert.Contains("PageButton1 sprite 354,322,28,28 interactable", thePanel);
		Do("press CloseButton", "wait 1");
		Assert.DoesNotContain("HelpPanel", Player.Show("HelpPanel"));
	}

	[Fact]
	public void RecordShowsTheTableWithoutMarkAndMessage() {
		Do("press RecordButton", "wait 1");
		string thePanel = Player.Show("RecordPanel");
		Assert.Contains("Record8", thePanel);
		Assert.DoesNotContain("RecordMark", thePanel);
		Assert.DoesNotContain("RecordMsg", thePanel);
		Do("press CloseButton", "wait 1");
		Assert.DoesNotContain("RecordPanel", Player.Show("RecordPanel"));
	}

	[Fact]
	public void AudioSliderSetsShowsAndSavesTheVolume() {
		Do("press AudioButton", "slide AudioVolumeSlider 500", "wait 0.05");
		// Setting reports playing right after the slide and no longer a second later; the display
		// shows 500 as 50.
		Assert.Contains("Setting playing", Player.Show("Setting"));
		Assert.Contains("AudioVolumeDisplay \"50\"", Player.Show("AudioVolumeDisplay"));
		Do("wait 1");
		Assert.Contains("volume 0.09\n", Player.Show("AudioSetting"));
		Assert.DoesNotContain("playing", Player.Show("Setting"));
		Do("press CloseButton");
		Open();
		Do("press AudioButton");
		Assert.Contains("AudioVolumeSlider interactable value 500", Player.Show("AudioVolumeSlider"));
		Assert.Contains("volume 0.09\n", Player.Show(null));
	}

	[Fact]
	public void WindowSizeTogglesSetTheScreen() {
		Do("press WinSizeButton");
		// WinSize2 starts on; choosing WinSize3 sets a 1280x960 screen and switches WinSize2 off.
		Assert.Contains("WinSize2 interactable on", Player.Show("WinSize2"));
		Do("press WinSize3");
		string thePanel = Player.Show("WinSizeSetting");
		Assert.StartsWith("screen 1280x960", thePanel);
		Assert.Contains("WinSize2 interactable off", thePanel);
		Assert.Contains("WinSize3 interactable on", thePanel);
		Do("press CloseButton");
		Assert.DoesNotContain("WinSizeSetting", Player.Show("WinSizeSetting"));
	}
}
