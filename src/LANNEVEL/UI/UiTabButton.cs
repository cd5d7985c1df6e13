using UnityEngine;
using UnityEngine.UI;

public class UiTabButton : MonoBehaviour {

	// public 

	// unity serialize

	[SerializeField]
	private Button[]	itsTabButtons;

	// private

	private System.Action<int>	itsTabSignal;

	private void Start() {
		SelectTab(0);
	}

	public void SetDelegate(System.Action<int> theTabSignal) {
		itsTabSignal = theTabSignal;
	}

	// the selected tab is shown by being the one not interactable
	public void SelectTab(int theIndex) {
		for(int i = 0; i < itsTabButtons.Length; i++) {
			itsTabButtons[i].interactable = (i != theIndex);
		}
		if( itsTabSignal != null ) {
			itsTabSignal(theIndex);
		}
	}
}
