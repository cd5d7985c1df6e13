// The game's main scene, built in code as Unity's scene file held it: the objects in their order,
// blank placeholder art and clips, the serialized fields and the UI events. No game logic here.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class MainScene {

	/// <summary>
	/// Builds every object in a fixed order after EngineLoop.Reset. The order matters because
	/// RunFrame awakes, starts and updates components in the order they were added. Nothing awakes
	/// during Load, so all fields are wired before the first frame, and Awake runs on the first
	/// RunFrame for the objects active then.
	/// </summary>
	public static void Load(string theDataFolder) {
		EngineLoop.Reset(theDataFolder);
		Make<Camera>("Main Camera", null, 9.5f, 9.5f, -10).orthographicSize = 13;
		Make<GameSpriteProvider>("GameSpriteProvider", null).itsBaseTexture = new Texture2D(512, 512);
		AudioClipPlayer clips = Make<AudioSource>("AudioClipPlayer", null).gameObject.AddComponent<AudioClipPlayer>();
		clips.itsStartClip = Clip("Start");
		clips.itsCutClip = Clip("Cut");
		clips.itsFadeClip = Clip("Fade");
		clips.itsAlartClip = Clip("Alart");
		clips.itsEndClip = Clip("End");
		clips.itsStartVolume = clips.itsCutVolume = clips.itsFadeVolume = clips.itsAlartVolume = clips.itsEndVolume = 1;
		Image fader = Make<Image>("GlobalFader", null, 9.5f, 9.5f, -5);
		fader.color = Color.black;
		// When Physics2D.OverlapPoint picks this collider, MouseClickDispatcher finds no
		// MouseClickReceiver on it, so the click reaches no cell.
		fader.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
		fader.gameObject.AddComponent<GlobalFader>();

		GameObject master = Make("GameMaster", null);
		GameFieldController field = master.AddComponent<GameFieldController>();
		GameScoreManager score = master.AddComponent<GameScoreManager>();
		GameMasterController game = master.AddComponent<GameMasterController>();
		master.AddComponent<MouseClickDispatcher>();
		// itsUserData is public and set directly, but itsFileName is private and serialized, so
		// Set writes it by reflection. Reset made the data folder Application.persistentDataPath,
		// so the file is UserData.bin in that folder.
		score.itsUserData = master.AddComponent<UserDataManager>();
		Set(score.itsUserData, "itsFileName", "UserData.bin");
		Make("GameCells", master.transform);
		// FieldGuard's local position equals its world position because GameMaster sits at the
		// origin. Its box is centred on 9.5 with size 20, so it spans -0.5 to 19.5 on both axes,
		// under the camera's centre.
		field.itsFieldGuard = Make<BoxCollider2D>("FieldGuard", master.transform, 9.5f, 9.5f, -1).gameObject;
		field.itsFieldGuard.GetComponent<BoxCollider2D>().size = new Vector2(20, 20);

		Transform frame = Make<FieldFrameSetup>("FieldFrame", null).transform;
		foreach( string theName in new[] { "U", "UR", "R", "DR", "D", "DL", "L", "UL" } ) {
			Make<SpriteRenderer>("FieldFrame" + theName, frame);
		}
		Make<SpriteRenderer>("GameTitle", frame);

		Transform ui = Make<UiSpriteSetup>("UI", null).transform;
		// The two digit images are made first and Label after them, so Label is RemainDisplay's
		// last child.
		field.itsRemainDisplay = Display("RemainDisplay", ui, 2);
		Make<Image>("Label", field.itsRemainDisplay.transform);
		score.itsScoreDisplay = Display("ScoreDisplay", ui, 5);
		Make<Image>("Label", score.itsScoreDisplay.transform);
		// Every button starts not interactable. Quit and Start get their listeners here. Help,
		// Record, Audio and WinSize get theirs below, once the objects they open exist.
		game.itsQuitButton = Switcher(Button("QuitButton", ui, game.CommandQuit));
		Button help = Button("HelpButton", ui, null);
		game.itsHelpButton = Switcher(help);
		Button record = Button("RecordButton", ui, null);
		game.itsRecordButton = Switcher(record);
		game.itsStartButton = Switcher(Button("StartButton", ui, game.CommandStart));
		Button audio = Button("AudioButton", ui, null);
		game.itsAudioButton = Switcher(audio);
		Button winSize = Button("WinSizeButton", ui, null);
		game.itsWinSizeButton = Switcher(winSize);
		Make<Text>("Version", ui).gameObject.AddComponent<VersionDisplaySetup>();

		HelpManager helpManager = Make<HelpManager>("Help", null);
		helpManager.itsAlphaTexture = new Texture2D(1024, 1024);
		UiTabButton tabs = helpManager.gameObject.AddComponent<UiTabButton>();
		help.onClick.AddListener(helpManager.OpenHelp);
		Transform helpPanel = Panel("HelpPanel", helpManager.transform);
		Images(helpPanel, "HelpFrame", "HelpContent", "HelpLabel", "PageLabel1", "PageLabel2", "PageLabel3", "PageLabel4");
		Button[] pages = new Button[4];
		for( int i = 0; i < 4; i++ ) {
			// Each lambda needs its own copy. Capturing i itself would leave all four buttons
			// selecting tab 4, the value i has after the loop.
			int thePage = i;
			pages[i] = Button("PageButton" + (i + 1), helpPanel, () => tabs.SelectTab(thePage));
			// Unlike the other buttons, page buttons start interactable. UiTabButton.Start later
			// calls SelectTab(0), which leaves PageButton1 as the one not interactable.
			pages[i].interactable = true;
		}
		Set(tabs, "itsTabButtons", pages);
		helpManager.itsCloseButton = Switcher(Button("CloseButton", helpPanel, helpManager.CloseHelp));

		RecordDisplay records = Make<RecordDisplay>("Record", null);
		score.itsRecordDisplay = records;
		record.onClick.AddListener(() => records.ShowRecord(false));
		Transform recordPanel = Panel("RecordPanel", records.transform);
		Images(recordPanel, "RecordFrame", "RecordLabel", "RecordMsg", "RecordMark");
		// Needs records.itsNumberDisplay to hold at least eight slots already. Each record row
		// gets five digits.
		for( int i = 0; i < 8; i++ ) {
			records.itsNumberDisplay[i] = Display("Record" + (i + 1), recordPanel, 5);
		}
		records.itsCloseButton = Switcher(Button("CloseButton", recordPanel, records.CloseRecord));

		score.itsResultAction = Make<ResultAction>("Result", null);
		score.itsResultAction.itsRankTexture = new Texture2D(256, 256);
		Images(Panel("ResultDisplay", score.itsResultAction.transform), "EndDisplay", "RankDisplay");

		SettingManager setting = Make<SettingManager>("Setting", null);
		// LoopAudio fetches this AudioSource in Awake, which runs at the first frame, after all of
		// these exist. The clip loops, and Player's show reports only looping sources that are
		// playing.
		AudioSource loop = setting.gameObject.AddComponent<AudioSource>();
		loop.clip = Clip("Loop");
		loop.loop = true;
		AudioVolumeManager volume = setting.gameObject.AddComponent<AudioVolumeManager>();
		Set(volume, "itsPrefsKey", "AudioVolume");
		Set(volume, "itsDefaultPosition", 800);
		setting.gameObject.AddComponent<LoopAudio>();
		setting.itsAudioVolumeSetting = setting.gameObject.AddComponent<AudioVolumeSettingSd>();
		setting.itsWinSizeSelector = setting.gameObject.AddComponent<ScreenSizeSelectorTg>();
		audio.onClick.AddListener(() => setting.OpenSetting(0));
		winSize.onClick.AddListener(() => setting.OpenSetting(1));
		Transform settingPanel = Panel("SettingPanel", setting.transform);
		Transform audioSetting = Panel("AudioSetting", settingPanel);
		Images(audioSetting, "AudioLabel");
		Slider slider = Make<Slider>("AudioVolumeSlider", audioSetting);
		slider.maxValue = 1000;
		Images(slider.transform, "Background", "Fill", "Handle");
		// The listener is bound before the slider is stored in the setting component. A slide
		// command sets the value, which reaches ChangeAudioVolume.
		slider.onValueChanged.AddListener(setting.itsAudioVolumeSetting.ChangeAudioVolume);
		Set(setting.itsAudioVolumeSetting, "itsAudioVolumeSlider", slider);
		Set(setting.itsAudioVolumeSetting, "itsAudioVolumeDisplay", Make<Text>("AudioVolumeDisplay", audioSetting));
		// Close buttons 0 and 1 sit under the panels that OpenSetting(0) and OpenSetting(1) serve.
		setting.itsCloseButton[0] = Switcher(Button("CloseButton", audioSetting, setting.CloseSetting));
		Transform winSizeSetting = Panel("WinSizeSetting", settingPanel);
		Images(winSizeSetting, "WinSizeLabel");
		setting.itsCloseButton[1] = Switcher(Button("CloseButton", winSizeSetting, setting.CloseSetting));
		Toggle[] toggles = new Toggle[3];
		for( int i = 0; i < 3; i++ ) {
			// theIndex is copied for each lambda, as with the pages. The listener ignores theOn,
			// and ChangeScreenSize itself returns when the toggle was turned off.
			int theIndex = i;
			toggles[i] = Make<Toggle>("WinSize" + (i + 1), winSizeSetting);
			toggles[i].targetGraphic = Make<Image>("Background", toggles[i].transform);
			toggles[i].graphic = Make<Image>("Checkmark", toggles[i].transform);
			toggles[i].onValueChanged.AddListener(theOn => setting.itsWinSizeSelector.ChangeScreenSize(theIndex));
		}
		Set(setting.itsWinSizeSelector, "itsToggles", toggles);
		// Widths and heights pair by index: 640x480, 960x720, 1280x960. EngineLoop.Reset sets
		// 960x720, so ScreenSizeSelectorTg.Start turns on WinSize2 only.
		Set(setting.itsWinSizeSelector, "itsWidths", new[] { 640, 960, 1280 });
		Set(setting.itsWinSizeSelector, "itsHeights", new[] { 480, 720, 960 });

		GameObject prefabs = Make("Prefabs", null);
		// Prefabs is inactive, so nothing under it awakes, starts or updates. GameCell itself
		// stays active, and Instantiate copies activeSelf, so its clones run once placed under an
		// active parent.
		prefabs.SetActive(false);
		field.itsCellPrefab = Make<SpriteRenderer>("GameCell", prefabs.transform).gameObject;
		field.itsCellPrefab.AddComponent<BoxCollider2D>();
		field.itsCellPrefab.AddComponent<GameCellController>();
		field.itsCellPrefab.AddComponent<MouseClickReceiver>();
		Make<SpriteRenderer>("GameCellArrow", field.itsCellPrefab.transform);
	}

	// ===============
	//  scene helpers
	// ===============
	private static GameObject Make(string theName, Transform theParent, float theX = 0, float theY = 0, float theZ = 0) {
		GameObject theObject = new GameObject(theName);
		// SetParent comes before localPosition, so the coordinates are relative to theParent. A
		// null parent makes a root object.
		theObject.transform.SetParent(theParent);
		theObject.transform.localPosition = new Vector3(theX, theY, theZ);
		return theObject;
	}

	private static T Make<T>(string theName, Transform theParent, float theX = 0, float theY = 0, float theZ = 0) where T : Component {
		return Make(theName, theParent, theX, theY, theZ).AddComponent<T>();
	}

	private static void Images(Transform theParent, params string[] theNames) {
		foreach( string theName in theNames ) {
			Make<Image>(theName, theParent);
		}
	}

	// an Image panel, inactive as the scene holds it
	private static Transform Panel(string theName, Transform theParent) {
		Image thePanel = Make<Image>(theName, theParent);
		thePanel.gameObject.SetActive(false);
		return thePanel.transform;
	}

	private static Button Button(string theName, Transform theParent, UnityEngine.Events.UnityAction theClick) {
		// The Image is added first and becomes the button's targetGraphic. Buttons start not
		// interactable, and Player's press finds only interactable ones, so no button can be
		// pressed until something enables it.
		Button theButton = Make<Image>(theName, theParent).gameObject.AddComponent<Button>();
		theButton.targetGraphic = theButton.GetComponent<Image>();
		theButton.interactable = false;
		// theClick is null for buttons whose listener Load adds later.
		if( theClick != null ) {
			theButton.onClick.AddListener(theClick);
		}
		return theButton;
	}

	private static UiButtonSwitcher Switcher(Button theButton) {
		return theButton.gameObject.AddComponent<UiButtonSwitcher>();
	}

	private static NumberDisplay Display(string theName, Transform theParent, int theDigits) {
		NumberDisplay theDisplay = Make<NumberDisplay>(theName, theParent);
		Image[] theImages = new Image[theDigits];
		for( int i = 0; i < theDigits; i++ ) {
			// Digits are named Digit1 to DigitN left to right. NumberDisplay draws the ones digit
			// on the last one.
			theImages[i] = Make<Image>("Digit" + (i + 1), theDisplay.transform);
		}
		Set(theDisplay, "itsDigitImages", theImages);
		return theDisplay;
	}

	private static AudioClip Clip(string theName) {
		// An empty clip that carries only its name.
		return new AudioClip { name = theName };
	}

	// a private [SerializeField] field, set by reflection as Unity's loader does
	private static void Set(object theTarget, string theField, object theValue) {
		// With these flags, GetField sees only instance fields reachable from the runtime type,
		// and private fields declared on a base class are not among them. A wrong name or such a
		// field gives null, and SetValue then throws a NullReferenceException.
		theTarget.GetType().GetField(theField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(theTarget, theValue);
	}
}
