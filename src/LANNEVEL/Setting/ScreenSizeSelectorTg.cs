/*
 * Keeps a row of toggles matching parallel width and height arrays. Start silently turns on the
 * toggle whose pair equals the current screen size and sets interactability from isSelfAvail.
 * ChangeScreenSize acts only while operation is allowed and its toggle is on. It then silently
 * turns the other toggles off and switches to that resolution in a window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenSizeSelectorTg : MonoBehaviour {

	[SerializeField]
	private Toggle[]		itsToggles;

	[SerializeField]
	private int[]			itsWidths;

	[SerializeField]
	private int[]			itsHeights;

	[SerializeField]
	private bool			isSelfAvail;

	private bool			isOperationAvail;

	private void Start() {
		for(int i = 0; i < itsToggles.Length; i++) {
			itsToggles[i].SetIsOnWithoutNotify(itsWidths[i] == Screen.width && itsHeights[i] == Screen.height);
		}
		SetOperationAvail(isSelfAvail);
	}

	public void SetOperationAvail(bool theValue) {
		isOperationAvail = theValue;
		foreach(Toggle toggle in itsToggles) {
			toggle.interactable = theValue;
		}
	}

	public void ChangeScreenSize(int theIndex) {
		if( isOperationAvail == false || itsToggles[theIndex].isOn == false ) {
			return;
		}
		for(int i = 0; i < itsToggles.Length; i++) {
			if( i != theIndex ) {
				itsToggles[i].SetIsOnWithoutNotify(false);
			}
		}
		Screen.SetResolution(itsWidths[theIndex], itsHeights[theIndex], false);
	}
}
