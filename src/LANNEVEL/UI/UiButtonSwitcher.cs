/*
 * Sets interactable on the Button of its own object, which must have one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiButtonSwitcher : MonoBehaviour {

	public void SetInteractable(bool theValue) {
		GetComponent<Button>().interactable = theValue;
	}
}
