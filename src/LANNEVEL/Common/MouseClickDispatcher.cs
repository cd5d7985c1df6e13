/*
 * Turns presses and releases of mouse buttons 0 to 2 into calls on the MouseClickReceiver whose
 * collider is under the pointer, and does nothing until SetActive(true). A press remembers its
 * receiver per button. On release, the receiver under the pointer gets SendUp, plus SendClick if
 * it is the pressed one, and a pressed receiver left elsewhere gets SendCancel.
 */
using UnityEngine;

public class MouseClickDispatcher : MonoBehaviour {

	// public 

	// unity serialize
	// none

	// private

	private bool					isActive;
	private MouseClickReceiver[]	itsPressedReceiver = new MouseClickReceiver[3];

	private void Update() {
		if( isActive == false ) {
			return;
		}
		for(int i = 0; i < 3; i++) {
			if( Input.GetMouseButtonDown(i) ) {
				itsPressedReceiver[i] = FindReceiver();
				if( itsPressedReceiver[i] ) {
					itsPressedReceiver[i].SendDown(i);
				}
			}
			if( Input.GetMouseButtonUp(i) ) {
				MouseClickReceiver receiver = FindReceiver();
				if( receiver ) {
					receiver.SendUp(i);
					if( receiver == itsPressedReceiver[i] ) {
						receiver.SendClick(i);
					}
				}
				if( itsPressedReceiver[i] && receiver != itsPressedReceiver[i] ) {
					itsPressedReceiver[i].SendCancel(i);
				}
				itsPressedReceiver[i] = null;
			}
		}
	}

	// the receiver of the collider on top under the mouse; none when that collider has none
	private MouseClickReceiver FindReceiver() {
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Collider2D hit = Physics2D.OverlapPoint(point);
		return hit ? hit.GetComponent<MouseClickReceiver>() : null;
	}

	public void SetActive(bool theValue) {
		isActive = theValue;
	}
}
