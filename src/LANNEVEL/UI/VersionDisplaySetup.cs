/*
 * Shows the application version in the attached Text once, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionDisplaySetup : MonoBehaviour {
	private void Awake() {
		GetComponent<Text>().text = Application.version;
		Destroy(this);
	}
}
