/*
 * Shows an end banner and a score rank image, holds them, fades them away and then calls back.
 * ShowResult picks one of five ranks from the score, cuts and caches that rank's sprite from the
 * rank texture, and starts ResultSequence, which invokes the given callback once the display is
 * hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultAction : MonoBehaviour {

	public Texture2D	itsRankTexture;

	// unity serialize
	// none

	// private

	private Sprite[]	itsRankSprite = new Sprite[5];

	private GameObject	itsResultDisplay;
	private Image		itsEndImage;
	private Image		itsRankImage;
	private System.Action itsCloseSignal;

	private void Awake() {
		Transform	result = transform.Find("ResultDisplay");
		result.Find("EndDisplay").GetComponent<Image>().sprite
			= GameSpriteProvider.GetEndDisplay();
		itsResultDisplay = result.gameObject;
		itsEndImage = result.Find("EndDisplay").GetComponent<Image>();
		itsRankImage = result.Find("RankDisplay").GetComponent<Image>();
	}

	public void ShowResult(int theScore, System.Action theCloseSignal) {
		itsCloseSignal = theCloseSignal;
		int rank;
		// Bands end below 5000, 10000, 20000 and 40000, so 12000 gives rank 2.
		if( theScore < 5000 ) {
			rank = 0;
		}
		else if( theScore < 10000 ) {
			rank = 1;
		}
		else if( theScore < 20000 ) {
			rank = 2;
		}
		else if( theScore < 40000 ) {
			rank = 3;
		}
		else {
			rank = 4;
		}
		if( itsRankSprite[rank] == null ) {
			Vector2 pivot = new Vector2(0.5f, 0.5f);
			SpriteMeshType smt = SpriteMeshType.FullRect;
			// Rank strips are 50 pixels apart, so rank 2 reads the 252×48 rect at (2, 101).
			itsRankSprite[rank]
				= Sprite.Create(itsRankTexture, new Rect(2, 1 + rank * 50, 252, 48), pivot, 100, 0, smt);
		}
		itsRankImage.sprite = itsRankSprite[rank];
		StartCoroutine("ResultSequence");
	}

	private IEnumerator ResultSequence() {
		Color	color = new Color(1, 1, 1, 0);
		float	alpha = 0;
		AudioClipPlayer.PlayEnd();
		itsEndImage.color = color;
		itsResultDisplay.SetActive(true);
		// Fades in at 10 alpha per second (about 0.1 s), holds 2.5 s, fades out at 2 per second
		// (about 0.5 s), then hides and waits 0.2 s before the callback.
		while( alpha < 1.0f ) {
			alpha += 10 * Time.deltaTime;
			color.a = Mathf.Min(alpha, 1);
			itsEndImage.color = color;
			itsRankImage.color = color;
			yield return null;
		}
		yield return new WaitForSeconds(2.5f);
		while( 0.0f < alpha ) {
			alpha -= 2 * Time.deltaTime;
			color.a = Mathf.Max(alpha, 0);
			itsEndImage.color = color;
			itsRankImage.color = color;
			yield return null;
		}
		yield return null;
		itsResultDisplay.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		itsCloseSignal();
	}
}
