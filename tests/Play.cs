using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// plays MainScene as a person would, in a fresh data folder, through the example's commands
public class Play : IDisposable {
	/// <summary>
	/// xunit makes a fresh instance for each test, so every test gets its own empty data folder
	/// </summary>
	protected readonly string itsFolder = Path.Combine(Path.GetTempPath(), "arrowcells-" + Guid.NewGuid());
	protected readonly StringWriter itsOutput = new StringWriter();

	public Play() {
		// "sound ..." and "GlobalFader: ... denied" lines are read back from this writer
		Console.SetOut(itsOutput);
		Open();
	}

	public void Dispose() {
		Directory.Delete(itsFolder, true);
	}

	// loads the scene and waits out the fade-in
	protected void Open() {
		MainScene.Load(itsFolder);
		Do("wait 1");
	}

	protected string Do(params string[] theCommands) {
		return string.Concat(theCommands.Select(Player.Command));
	}

	protected void StartGame() {
		Do("press StartButton", "wait 1");
	}

	// runs frames until theCondition holds, for at most 20 s
	protected void Until(Func<bool> theCondition) {
		for( int i = 0; i < 1200 && !theCondition(); i++ ) {
			EngineLoop.RunFrame();
		}
		Assert.True(theCondition());
	}

	// the digits of a NumberDisplay as shown: blank ' ', dash '-'
	protected string Digits(string theName) {
		return string.Concat(Player.Show(theName).Split('\n').Where(theLine => theLine.Contains("Digit"))
			.Select(theLine => " 0123456789 -"[(int.Parse(theLine.Split(' ', ',')[4]) - 1) / 42 + 1]));
	}

	// the line of cell (x, y) and of its arrow
	protected string Cell(int theX, int theY) {
		return Player.Show(CellName(theX, theY));
	}

	private static string CellName(int theX, int theY) {
		// 3-digit row-major index: (5, 10) gives "GameCell_205"
		return "GameCell_" + (theY * 20 + theX).ToString("D3");
	}

	protected static T Find<T>(string theName) {
		return EngineLoop.objects.First(theObject => theObject.name == theName).GetComponent<T>();
	}

	// sets arrows as the field would have placed them: "X Y D, ..." with D one of U R D L
	protected void Arrows(string theArrows) {
		foreach( string theArrow in theArrows.Split(", ") ) {
			string[] theParts = theArrow.Split(' ');
			SetArrow(int.Parse(theParts[0]), int.Parse(theParts[1]), "URDL".IndexOf(theParts[2]));
		}
	}

	protected void SetArrow(int theX, int theY, int theDirection) {
		GameCellController theCell = Find<GameCellController>(CellName(theX, theY));
		Set(theCell, "itsDirection", theDirection);
		// the arrow sprite turns the other way round: R (1) gives (4 - 1) % 4 * 90 = 270 degrees
		theCell.transform.Find("GameCellArrow").localEulerAngles = new Vector3(0, 0, (4 - theDirection) % 4 * 90);
	}

	// a private field, set by reflection as Unity's loader does
	protected static void Set(object theTarget, string theField, object theValue) {
		// GetField gives null for an unknown name, so a misspelt field throws here
		theTarget.GetType().GetField(theField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(theTarget, theValue);
	}
}
