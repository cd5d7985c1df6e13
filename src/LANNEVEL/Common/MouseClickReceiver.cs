/*
 * Holds four callbacks and forwards each Send call, with the button number, to its matching
 * callback. A callback left null makes that Send do nothing.
 */
using UnityEngine;

public class MouseClickReceiver : MonoBehaviour {

	// public 

	// unity serialize
	// none

	// private

	private System.Action<int>	itsClickSignal;
	private System.Action<int>	itsDownSignal;
	private System.Action<int>	itsUpSignal;
	private System.Action<int>	itsCancelSignal;

	/// <summary>
	/// Every call replaces all four callbacks, so passing null clears one.
	/// </summary>
	public void SetDelegate(System.Action<int> theClickSignal, System.Action<int> theDownSignal,
							System.Action<int> theUpSignal, System.Action<int> theCancelSignal) {
		itsClickSignal = theClickSignal;
		itsDownSignal = theDownSignal;
		itsUpSignal = theUpSignal;
		itsCancelSignal = theCancelSignal;
	}

	public void SendClick(int theButton) {
		itsClickSignal?.Invoke(theButton);
	}

	public void SendDown(int theButton) {
		itsDownSignal?.Invoke(theButton);
	}

	public void SendUp(int theButton) {
		itsUpSignal?.Invoke(theButton);
	}

	public void SendCancel(int theButton) {
		itsCancelSignal?.Invoke(theButton);
	}
}
