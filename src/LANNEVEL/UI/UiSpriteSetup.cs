/*
 * Assigns digit, label and button sprites to the main screen's score, remaining count and six
 * buttons once at Awake, then removes its own component.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSpriteSetup : MonoBehaviour {

	private void Awake() {
		Sprite[]	digits = GameSpriteProvider.GetDigits();
		Sprite[]	buttons = GameSpriteProvider.GetButtons();
		Transform	root = transform;
		Transform	remain = root.Find("RemainDisplay"); 
		Transform	score = root.Find("ScoreDisplay"); 
		remain.GetComponent<NumberDisplay>().SetDigitSprites(digits);
		score.GetComponent<NumberDisplay>().SetDigitSprites(digits);
		remain.Find("Label").GetComponent<Image>().sprite
			= GameSpriteProvider.GetRemainLabel();
		score.Find("Label").GetComponent<Image>().sprite
			= GameSpriteProvider.GetScoreLabel();
		// Each button takes sprites starting at its given index in the button array, with indices
		// four apart; close buttons elsewhere use 24.
		UiSpriteUtil.SetupButtonS(root.Find("QuitButton"), buttons, 0);
		UiSpriteUtil.SetupButtonS(root.Find("HelpButton"), buttons, 4);
		UiSpriteUtil.SetupButtonS(root.Find("RecordButton"), buttons, 8);
		UiSpriteUtil.SetupButtonS(root.Find("StartButton"), buttons, 12);
		UiSpriteUtil.SetupButtonS(root.Find("AudioButton"), buttons, 16);
		UiSpriteUtil.SetupButtonS(root.Find("WinSizeButton"), buttons, 20);
		Destroy(this);
	}
}
