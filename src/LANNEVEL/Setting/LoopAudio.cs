/*
 * Fades this object's AudioSource toward a target volume each frame while it plays, at a speed set
 * by the last PlayAudio or StopAudio call, and stops it when the volume reaches 0. PlayAudio
 * starts a stopped source from silence, but a playing one fades up from its current volume. A
 * theFadeTime of 2 moves the volume 0.5 a second, about 0.0083 a frame.
 */
using UnityEngine;

public class LoopAudio : MonoBehaviour {

	// public 

	// unity serialize
	// none

	// private

	private AudioSource		itsAudio;
	private float			itsTargetVolume;
	private float			itsFadeSpeed;

	private void Awake() {
		itsAudio = GetComponent<AudioSource>();
	}

	private void Update() {
		if( itsAudio.isPlaying ) {
			float volume = itsAudio.volume;
			if( volume < itsTargetVolume ) {
				volume = Mathf.Min(volume + itsFadeSpeed * Time.deltaTime, itsTargetVolume);
			}
			else {
				volume = Mathf.Max(volume - itsFadeSpeed * Time.deltaTime, itsTargetVolume);
			}
			itsAudio.volume = volume;
			if( volume <= 0 ) {
				itsAudio.Stop();
			}
		}
	}

	// volume rising to 1 over theFadeTime
	public void PlayAudio(float theFadeTime) {
		if( itsAudio.isPlaying == false ) {
			itsAudio.volume = 0;
			itsAudio.Play();
		}
		itsTargetVolume = 1;
		itsFadeSpeed = 1 / theFadeTime;
	}

	// volume falling to 0 over theFadeTime, then it stops
	public void StopAudio(float theFadeTime) {
		itsTargetVolume = 0;
		itsFadeSpeed = 1 / theFadeTime;
	}
}
