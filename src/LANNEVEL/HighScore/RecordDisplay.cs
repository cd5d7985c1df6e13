/*
 * Fills an eight-row high-score panel from a HighScoreTable and shows or hides it between screen
 * fades. SetRecord writes each positive score into its NumberDisplay and moves the mark to the row
 * chosen by the table's update result; ShowRecord toggles the mark and message with its flag, then
 * runs fade out, panel on, fade in, close button on, and CloseRecord reverses that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RecordDisplay : MonoBehaviour {

	// public 

	public NumberDisplay[]	itsNumberDisplay = new NumberDisplay[8];

	public UiButtonSwitcher	itsCloseButton;

	// unity serialize
	// none

	// private

	private readonly float	itsFadeTime = 0.125f;

	private GameObject		itsPanel;
	private GameObject		itsMsg;
	private GameObject		itsMark;

	private Vector3			itsMarkPosition;

	private void Awake() {
		itsPanel = transform.Find("RecordPanel").gameObject;
		Sprite[]	digits = GameSpriteProvider.GetDigits();
		itsPanel.GetComponent<Image>().sprite
			= GameSpriteProvider.GetPlane();
		itsPanel.transform.Find("RecordFrame").GetComponent<Image>().sprite
			= GameSpriteProvider.GetUiFrame();
		itsPanel.transform.Find("RecordLabel").GetComponent<Image>().sprite
			= GameSpriteProvider.GetRecordLabel();
		itsMsg = itsPanel.transform.Find("RecordMsg").gameObject;
		itsMsg.GetComponent<Image>().sprite
			= GameSpriteProvider.GetRecordMsg();
		itsMark = itsPanel.transform.Find("RecordMark").gameObject;
		itsMark.GetComponent<Image>().sprite
			= GameSpriteProvider.GetRecordMark();
		for(int i = 0; i < 8; i++) {
			itsNumberDisplay[i].SetDigitSprites(digits);
		}
		UiSpriteUtil.SetupButtonS(itsPanel.transform.Find("CloseButton"), GameSpriteProvider.GetButtons(), 24);
		// The mark's starting x and z are kept; SetRecord changes only y.
		itsMarkPosition = itsMark.transform.localPosition;
	}

	public void SetRecord(HighScoreTable theRecordTable) {
		var result = theRecordTable.GetUpdate();
		for(int i = 0; i < 8; i++) {
			int n = theRecordTable[i];
			// Scores of 0 or less leave that row's display as it was.
			if( 0 < n ) {
				itsNumberDisplay[i].SetValue(n);
			}
		}
		// Rows are 40 units apart from y 120: Item1 0 puts the mark at 120, Item1 3 at 0.
		itsMarkPosition.y = 120 - result.Item1 * 40;
		itsMark.transform.localPosition = itsMarkPosition;
	}

	public void ShowRecord(bool theUpdateFlag) {
		itsMark.SetActive(theUpdateFlag);
		itsMsg.SetActive(theUpdateFlag);
		GlobalFader.FadeOut(itsFadeTime, ShowRecordStep1);
	}
	private void ShowRecordStep1() {
		itsPanel.SetActive(true);
		GlobalFader.FadeIn(itsFadeTime, ShowRecordStep2);
	}
	private void ShowRecordStep2() {
		itsCloseButton.SetInteractable(true);
	}

	public void CloseRecord() {
		itsCloseButton.SetInteractable(false);
		GlobalFader.FadeOut(itsFadeTime, CloseRecordStep1);
	}
	private void CloseRecordStep1() {
		itsPanel.SetActive(false);
		GlobalFader.FadeIn(itsFadeTime, null);
	}
}
