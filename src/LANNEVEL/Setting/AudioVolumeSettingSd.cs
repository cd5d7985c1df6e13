/*
 * Connects a slider to the AudioVolumeManager on the same object and plays a test sound while the
 * user drags it. Start loads the slider and label from the stored position without firing the
 * slider callback. The first accepted change starts a loop sound and a coroutine that eases the
 * applied volume toward the slider value, then saves it and stops the sound once the mouse is up
 * and the value has settled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AudioVolumeSettingSd : MonoBehaviour {

	[SerializeField]
	private Slider			itsAudioVolumeSlider;

	[SerializeField]
	private Text			itsAudioVolumeDisplay;

	[SerializeField]
	private bool			isSelfAvail;

	private AudioVolumeManager	itsAudioVolumeManager;
	private LoopAudio		itsLoopAudio;

	private float			itsTargetPosition;
	private float			itsCurrentPosition;

	private bool			isOperationAvail;
	private bool			isAudioTestOn;

	private void Awake() {
		itsAudioVolumeManager = GetComponent<AudioVolumeManager>();
		itsLoopAudio = GetComponent<LoopAudio>();
	}

	private void Start() {
		itsTargetPosition = itsAudioVolumeManager.RefVolumePosition();
		itsCurrentPosition = itsTargetPosition;
		itsAudioVolumeSlider.SetValueWithoutNotify(itsCurrentPosition);
		if( itsAudioVolumeDisplay ) {
			itsAudioVolumeDisplay.text
				= (itsCurrentPosition / 10.0f).ToString("N0");
		}
		SetOperationAvail(isSelfAvail);
	}

	public void SetOperationAvail(bool theValue) {
		isOperationAvail = theValue;
		itsAudioVolumeSlider.interactable = theValue;
	}

	public void ChangeAudioVolume(float theValue) {
		// Changes are ignored until SetOperationAvail(true), which SettingManager calls on
		// opening.
		if( isOperationAvail == false ) {
			return;
		}
		// isAudioTestOn keeps a single test coroutine running however many changes arrive.
		if( isAudioTestOn == false ) {
			itsLoopAudio.PlayAudio(0.25f);
			isAudioTestOn = true;
			StartCoroutine(AudioTestSequence());
		}
		itsTargetPosition = theValue;
		if( itsAudioVolumeDisplay ) {
			itsAudioVolumeDisplay.text
				= Mathf.RoundToInt(theValue / 10.0f).ToString();
		}
	}

	private IEnumerator AudioTestSequence() {
		while( Input.GetMouseButton(0) || (itsTargetPosition != itsCurrentPosition) ) {
			if( itsTargetPosition != itsCurrentPosition ) {
				if( itsTargetPosition < itsCurrentPosition ) {
					// Moves 4000 per second, so a 1000-step jump settles in 0.25 s.
					itsCurrentPosition -= 4000 * Time.deltaTime;
					if( itsCurrentPosition < itsTargetPosition ) {
						itsCurrentPosition = itsTargetPosition;	
					}
				}
				else {	// ( itsCurrentPosition < itsTargetPosition )
					itsCurrentPosition += 4000 * Time.deltaTime;
					if( itsTargetPosition < itsCurrentPosition ) {
						itsCurrentPosition = itsTargetPosition;	
					}
				}
				itsAudioVolumeManager.SetVolumePosition(Mathf.RoundToInt(itsCurrentPosition));
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		itsAudioVolumeManager.SavePrefs();
		isAudioTestOn = false;
		itsLoopAudio.StopAudio(0.5f);
	}
}
