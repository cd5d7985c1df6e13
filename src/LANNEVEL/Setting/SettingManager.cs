/*
 * Opens one of two setting sub-panels inside a shared panel: type 0 is the audio volume slider,
 * type 1 the window-size toggles. OpenSetting shows the panel and the chosen sub-panel and enables
 * that control and its close button; CloseSetting undoes this in reverse and resets the type to
 * -1. Awake assigns the frame, label, slider, toggle and button sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour {

	// public 

	public AudioVolumeSettingSd		itsAudioVolumeSetting;
	public ScreenSizeSelectorTg		itsWinSizeSelector;

	public UiButtonSwitcher[]	itsCloseButton = new UiButtonSwitcher[2];

	// unity serialize
	// none

	// private

	private GameObject		itsPanel;
	private GameObject[]	itsSubPanel = new GameObject[2];

	/// <summary>
	/// -1 means no sub-panel is open; the type indexes itsSubPanel and itsCloseButton, so only 0
	/// and 1 are valid.
	/// </summary>
	private int				itsSettingType = -1;

	private void Awake() {
		Sprite[]	buttons = GameSpriteProvider.GetButtons();
		Sprite[]	labels = GameSpriteProvider.GetSettingLabels();
		Sprite		frame = GameSpriteProvider.GetUiFrame();

		Transform	panel = transform.Find("SettingPanel");
		Transform	audio = panel.Find("AudioSetting");
		Transform	windows = panel.Find("WinSizeSetting");

		itsPanel = panel.gameObject;
		itsSubPanel[0] = audio.gameObject;
		itsSubPanel[1] = windows.gameObject;

		panel.GetComponent<Image>().sprite = GameSpriteProvider.GetPlane();

		audio.GetComponent<Image>().sprite = frame;
		audio.Find("AudioLabel").GetComponent<Image>().sprite = labels[0];
		UiSpriteUtil.SetupSliderT(audio.Find("AudioVolumeSlider"), GameSpriteProvider.GetSlider());
		UiSpriteUtil.SetupButtonS(audio.Find("CloseButton"), buttons, 24);

		windows.GetComponent<Image>().sprite = frame;
		windows.Find("WinSizeLabel").GetComponent<Image>().sprite = labels[1];
		UiSpriteUtil.SetupButtonS(windows.Find("CloseButton"), buttons, 24);
		UiSpriteUtil.SetupTogglesT(windows, GameSpriteProvider.GetToggle());
	}

	public void OpenSetting(int theType) {
		itsSettingType = theType;	
		itsPanel.SetActive(true);
		itsSubPanel[itsSettingType].SetActive(true);
		switch(itsSettingType) {
		case 0:	// audio
			itsAudioVolumeSetting.SetOperationAvail(true);
			break;
		case 1:	// wins
			itsWinSizeSelector.SetOperationAvail(true);
			break;
		}
		itsCloseButton[itsSettingType].SetInteractable(true);
	}

	/// <summary>
	/// Must follow OpenSetting, since it relies on the stored type to pick the sub-panel and close
	/// button.
	/// </summary>
	public void CloseSetting() {
		itsCloseButton[itsSettingType].SetInteractable(false);
		switch(itsSettingType) {
		case 0:	// audio
			itsAudioVolumeSetting.SetOperationAvail(false);
			break;
		case 1:	// wins
			itsWinSizeSelector.SetOperationAvail(false);
			break;
		}
		itsPanel.SetActive(false);
		itsSubPanel[itsSettingType].SetActive(false);
		itsSettingType = -1;
	}
}
