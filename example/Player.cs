// The host's part of Unity: loads MainScene, then runs one command a line from standard input,
// each but wait followed by one frame, until Application.Quit or the end of input:
//   wait S | click X Y | press NAME | slide NAME V | show [NAME]
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Player {

	public static void Main(string[] theArgs) {
		// Without an argument, the data folder lies under the user's local application data. Load
		// creates it through EngineLoop.Reset.
		string theFolder = 0 < theArgs.Length ? theArgs[0]
			: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LANNEVEL", "ArrowCells");
		MainScene.Load(theFolder);
		string theLine;
		// hasQuit is checked before each read, so after Application.Quit no further line is read.
		while( !EngineLoop.hasQuit && (theLine = Console.ReadLine()) != null ) {
			Console.Write(Command(theLine));
		}
	}

	// runs one command and returns what it shows
	public static string Command(string theLine) {
		// Runs of spaces produce no empty words, so extra spaces are harmless. A command missing
		// its arguments throws an index error.
		string[] theWords = theLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string theResult = "";
		switch( theWords.Length == 0 ? "" : theWords[0] ) {
		case "":
			return "";
		case "wait":
			// Seconds become frames at 60 a second, rounded: wait 0.5 runs 30 frames and wait
			// 0.005 runs none. wait returns before the frame at the end, so it adds no extra
			// frame.
			for( int i = (int)Math.Round(Number(theWords[1]) * 60); 0 < i; i-- ) {
				EngineLoop.RunFrame();
			}
			return "";
		case "click":
			// The button is held down for this frame and released for the frame run at the end, so
			// the press and the release fall in separate frames.
			Vector3 thePoint = Camera.main.WorldToScreenPoint(new Vector3(Number(theWords[1]), Number(theWords[2]), 0));
			Input.SetMouse(thePoint, true);
			EngineLoop.RunFrame();
			Input.SetMouse(thePoint, false);
			break;
		case "press":
			// Both kinds are looked up, and a Button wins when both match. onClick is invoked
			// directly, not through a mouse press.
			Button theButton = Find<Button>(theWords[1]);
			Toggle theToggle = Find<Toggle>(theWords[1]);
			if( theButton ) {
				theButton.onClick.Invoke();
			}
			else if( theToggle ) {
				theToggle.isOn = true;
			}
			else {
				theResult = "no active, interactable " + theWords[1] + "\n";
			}
			break;
		case "slide":	// dragged with the left button held, over no cell
			Slider theSlider = Find<Slider>(theWords[1]);
			if( theSlider ) {
				Input.SetMouse(Vector3.zero, true);
				theSlider.value = Number(theWords[2]);
			}
			else {
				theResult = "no active, interactable " + theWords[1] + "\n";
			}
			break;
		case "show":
			theResult = Show(1 < theWords.Length ? theWords[1] : null);
			break;
		default:
			theResult = "commands: wait S, click X Y, press NAME, slide NAME V, show [NAME]\n";
			break;
		}
		// Every command except wait and an empty line ends with one frame. After it, the button is
		// released where the mouse is.
		EngineLoop.RunFrame();
		Input.SetMouse(Input.mousePosition, false);
		return theResult;
	}

	private static float Number(string theWord) {
		return float.Parse(theWord, CultureInfo.InvariantCulture);
	}

	private static T Find<T>(string theName) where T : Selectable {
		// Walks objects in creation order and returns the first that has the name, is active in
		// its hierarchy, has T and is interactable. Several objects are called CloseButton, so
		// only the one under an open panel can be found.
		foreach( GameObject theObject in EngineLoop.objects ) {
			T theFound = theObject.GetComponent<T>();
			if( theObject.name == theName && theObject.activeInHierarchy && theFound && theFound.interactable ) {
				return theFound;
			}
		}
		return null;
	}

	// the screen size and volume, then each active object under theName (all when null), by depth
	public static string Show(string theName) {
		StringBuilder theText = new StringBuilder(FormattableString.Invariant($"screen {Screen.width}x{Screen.height} volume {AudioListener.volume:0.###}\n"));
		foreach( GameObject theObject in EngineLoop.objects ) {
			// With no name, only root objects start a walk. With a name, only the first active
			// match is walked, and then the loop stops.
			if( theObject.activeInHierarchy && (theName == null ? theObject.transform.parent == null : theObject.name == theName) ) {
				ShowObject(theText, theObject.transform, 0);
				if( theName != null ) {
					break;
				}
			}
		}
		return theText.ToString();
	}

	private static void ShowObject(StringBuilder theText, Transform theObject, int theDepth) {
		// An inactive object is skipped together with its whole subtree. The root of a walk has
		// already passed activeInHierarchy.
		if( !theObject.gameObject.activeSelf ) {
			return;
		}
		theText.Append(' ', theDepth * 2).Append(theObject.gameObject.name);
		SpriteRenderer theRenderer = theObject.GetComponent<SpriteRenderer>();
		Graphic theGraphic = theObject.GetComponent<Graphic>();
		// A SpriteRenderer is preferred over a UI Graphic for sprite, color and the hidden mark. A
		// Text prints its text instead of a sprite.
		Behaviour theLook = theRenderer ? theRenderer : theGraphic;
		Color theColor = theRenderer ? theRenderer.color : theGraphic ? theGraphic.color : Color.white;
		Sprite theSprite = theRenderer ? theRenderer.sprite : (theGraphic as Image)?.sprite;
		if( theGraphic is Text theLabel ) {
			theText.Append(" \"" + theLabel.text + "\"");
		}
		else if( theLook ) {
			Rect theRect = theSprite ? theSprite.rect : default(Rect);
			theText.Append(theSprite ? FormattableString.Invariant($" sprite {theRect.x},{theRect.y},{theRect.width},{theRect.height}") : " none");
		}
		if( theLook && !theLook.enabled ) {
			theText.Append(" hidden");
		}
		// Color is printed only when it is not opaque white. An object with neither look counts as
		// white and prints none.
		if( theColor.r != 1 || theColor.g != 1 || theColor.b != 1 || theColor.a != 1 ) {
			theText.Append(FormattableString.Invariant($" color {theColor.r:0.##},{theColor.g:0.##},{theColor.b:0.##},{theColor.a:0.##}"));
		}
		if( theObject.localEulerAngles.z != 0 ) {
			theText.Append(FormattableString.Invariant($" rot {theObject.localEulerAngles.z}"));
		}
		Selectable theSelectable = theObject.GetComponent<Selectable>();
		if( theSelectable ) {
			theText.Append(theSelectable.interactable ? " interactable" : " not interactable");
		}
		if( theSelectable is Toggle theToggle ) {
			theText.Append(theToggle.isOn ? " on" : " off");
		}
		if( theSelectable is Slider theSlider ) {
			theText.Append(FormattableString.Invariant($" value {theSlider.value}"));
		}
		Collider2D theCollider = theObject.GetComponent<Collider2D>();
		if( theCollider && theCollider.enabled ) {
			theText.Append(" collider");
		}
		AudioSource theAudio = theObject.GetComponent<AudioSource>();
		if( theAudio && theAudio.loop && theAudio.isPlaying ) {
			theText.Append(FormattableString.Invariant($" playing {theAudio.volume:0.##}"));
		}
		theText.Append('\n');
		for( int i = 0; i < theObject.childCount; i++ ) {
			ShowObject(theText, theObject.GetChild(i), theDepth + 1);
		}
	}
}
