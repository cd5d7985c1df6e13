/*
 * Shows an integer on a row of digit images, using a sprite set with at least twelve entries.
 * SetDigitSprites must come first, because SetValue and ResetValue index that set. SetValue fills
 * digits from the right and blanks leading zeros but always draws the ones digit, so 42 on five
 * digits shows three blanks, 4, 2. Extra digits are dropped: 123456 shows 23456. Blink hides and
 * shows the row theCount times, 0.1 s each way.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NumberDisplay : MonoBehaviour {

	// public 

	// unity serialize

	[SerializeField]
	private Image[]		itsDigitImages;	// ones digit last

	// private

	private readonly int	itsBlank = 10;
	private readonly int	itsDash = 11;
	private readonly float	itsBlinkTime = 0.1f;

	private Sprite[]	itsDigitSprites;

	// 0-9 digits, 10 blank, 11 dash
	public void SetDigitSprites(Sprite[] theSprites) {
		itsDigitSprites = theSprites;
		ResetValue();
	}

	public void SetValue(int theValue) {
		int v = theValue;
		for(int i = itsDigitImages.Length - 1; 0 <= i; i--) {
			bool lead = (v == 0 && i < itsDigitImages.Length - 1);
			itsDigitImages[i].sprite = itsDigitSprites[lead ? itsBlank : v % 10];
			v = v / 10;
		}
	}

	public void ResetValue() {
		foreach(Image image in itsDigitImages) {
			image.sprite = itsDigitSprites[itsDash];
		}
	}

	public void Blink(int theCount) {
		StartCoroutine(BlinkSequence(theCount));
	}

	private IEnumerator BlinkSequence(int theCount) {
		for(int n = 0; n < theCount; n++) {
			SetVisible(false);
			yield return new WaitForSeconds(itsBlinkTime);
			SetVisible(true);
			yield return new WaitForSeconds(itsBlinkTime);
		}
	}

	private void SetVisible(bool theValue) {
		foreach(Image image in itsDigitImages) {
			image.enabled = theValue;
		}
	}
}
