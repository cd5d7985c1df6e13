/*
 * Drives one full-screen Image, and an optional BoxCollider2D, through a static phase machine so
 * any code can fade the screen out to a color and back in. Awake starts it fully covered in CLOSE;
 * FadeIn is accepted only in CLOSE and ends in OPEN, FadeOut only in OPEN and ends in CLOSE, and
 * FadeColor only in CLOSE and ends there. While a fade runs the phase is none of those, so
 * overlapping requests are refused and their callback runs at once. Each finished sequence fires
 * the stored done callback once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GlobalFader : MonoBehaviour {
	private enum enumFaderPhase {
		INIT,
		CLOSE,
		OPEN,
		FADEIN,
		FADEOUT,
		FADECOLOR,
	}

	[SerializeField]
	private float			itsDelayTime;

	private Image			itsImage;
	private BoxCollider2D	itsCollider;

	/// <summary>
	/// All state is static, so the last instance to run Awake is the one that runs every fade
	/// coroutine.
	/// </summary>
	private static GlobalFader	itsInstance;
	private static Color		itsDefaultColor;
	private static Color		itsFadeColor;
	private static float		itsFadeSpeed;
	private static enumFaderPhase itsPhase;

	private static System.Action	itsDoneSignal;

	private void Awake() {
		itsInstance = this;
		itsImage = GetComponent<Image>();
		itsCollider = GetComponent<BoxCollider2D>();
		Color	theColor = itsImage.color;
		itsDefaultColor = theColor;
		theColor.a = 1.0f;
		itsImage.color = theColor;
		itsImage.enabled = true;
		if( itsCollider ) {
				itsCollider.enabled = true;
		}
		itsPhase = enumFaderPhase.CLOSE;
	}

	private void Start() {
		StartCoroutine(OpeningSequence());
	}

	/// <summary>
	/// Releases a callback stored by SetStartDelegate after itsDelayTime seconds, or after one
	/// frame when the delay is zero or less.
	/// </summary>
	private IEnumerator OpeningSequence() {
		if( 0.0f < itsDelayTime ) {
			yield return new WaitForSeconds(itsDelayTime);
		}
		else {
			yield return null;
		}
		SendDoneSignal();
	}


	public static void FadeIn(float theFadeTime, System.Action theDoneSignal) {
		if( itsPhase == enumFaderPhase.CLOSE ) {
			// The fade time is clamped to 0.1–10 s; 0.125 s gives a speed of 8 alpha per second,
			// about eight frames at 60 fps.
			itsFadeSpeed = 1 / Mathf.Clamp(theFadeTime, 0.1f, 10.0f);
			itsDoneSignal = theDoneSignal;
			itsPhase = enumFaderPhase.FADEIN;
			itsInstance.StartCoroutine(itsInstance.FadeInSequence());
		}
		else {
			print("GlobalFader: FadeIn denied");
			if( theDoneSignal != null ) {
				theDoneSignal();
			}
		}
	}

	private IEnumerator FadeInSequence() {
		Color	theCurrentColor = itsImage.color;
		float	theAlpha = 1.0f;
		// setup な関係で、1fると画像の表示が新しい状態に変わる
		// なので、2fまち
		yield return null;
		yield return null;
		while( 0.0f < theAlpha ) {
			theAlpha -= itsFadeSpeed * Time.deltaTime;
			theCurrentColor.a = Mathf.Max(theAlpha, 0.0f);
			itsImage.color = theCurrentColor;
			yield return null;
		}
		itsImage.enabled = false;
		if( itsCollider ) {
			itsCollider.enabled = false;
		}
		itsPhase = enumFaderPhase.OPEN;
		SendDoneSignal();
	}

	public static void FadeOut(float theFadeTime, System.Action theDoneSignal) {
		FadeOut(theFadeTime, itsDefaultColor, theDoneSignal);
	}

	public static void FadeOut(float theFadeTime, Color theTargetColor, System.Action theDoneSignal) {
		if( itsPhase == enumFaderPhase.OPEN ) {
			itsFadeColor = theTargetColor;
			itsFadeSpeed = 1 / Mathf.Clamp(theFadeTime, 0.1f, 10.0f);
			itsDoneSignal = theDoneSignal;
			itsPhase = enumFaderPhase.FADEOUT;
			itsInstance.StartCoroutine(itsInstance.FadeOutSequence());
		}
		else {
			print("GlobalFader: FadeOut denied");
			if( theDoneSignal != null ) {
				theDoneSignal();
			}
		}
	}

	private IEnumerator FadeOutSequence() {
		// Fades toward the requested color's RGB, with its alpha ramped from 0 to 1 rather than
		// taken from that color.
		Color theCurrentColor = itsFadeColor;
		float theAlpha = 0.0f;
		if( itsCollider ) {
			itsCollider.enabled = true;	// ここは処理されんとあかん
		}
		// setup な関係で、1fると画像の表示が新しい状態に変わる
		yield return null;
		yield return null;
		itsImage.enabled = true;
		while( theAlpha < 1.0f ) {
			theAlpha += itsFadeSpeed * Time.deltaTime;
			theCurrentColor.a = Mathf.Min(theAlpha, 1.0f);
			itsImage.color = theCurrentColor;
			yield return null;
		}
		itsPhase = enumFaderPhase.CLOSE;
		SendDoneSignal();
	}

	public static void FadeColor(float theFadeTime, Color theTargetColor, System.Action theDoneSignal) {
		if( itsPhase == enumFaderPhase.CLOSE ) {
			itsFadeColor = theTargetColor;
			itsFadeSpeed = 1 / Mathf.Clamp(theFadeTime, 0.1f, 10.0f);
			itsDoneSignal = theDoneSignal;
			itsPhase = enumFaderPhase.FADECOLOR;
			itsInstance.StartCoroutine(itsInstance.FadeColorSequence());
		}
		else {
			print("GlobalFader: FadeColor denied");
			if( theDoneSignal != null ) {
				theDoneSignal();
			}
		}
	}

	private IEnumerator FadeColorSequence() {
		Color theStartColor = itsImage.color;
		float theRate = 0.0f;
		yield return null;
		yield return null;
		while( theRate < 1.0f ) {
			theRate += itsFadeSpeed * Time.deltaTime;
			// Lerps all four channels, alpha included, from whatever the image shows now; Lerp
			// clamps the overshoot on the last frame.
			itsImage.color = Color.Lerp(theStartColor, itsFadeColor, theRate);
			yield return null;
		}
		itsPhase = enumFaderPhase.CLOSE;
		SendDoneSignal();
	}

	private void SendDoneSignal() {
		if( itsDoneSignal != null ) {
			// The slot is cleared before the call so a callback can start the next fade, which
			// stores its own callback, without that callback being wiped afterward.
			System.Action	theResult = itsDoneSignal;
			itsDoneSignal = null;
			theResult();
		}
	}

	public static void SetDefaultColor(Color theColor) {
		itsDefaultColor = theColor;
	}

	public static void SetStartDelegate(System.Action theDoneSignal) {
		itsDoneSignal = theDoneSignal;
	}
}
