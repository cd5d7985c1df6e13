/*
 * Applies sprites to UI controls. SetupButtonS takes four consecutive sprites and switches the
 * button to sprite swapping, so a theIndex of 4 uses sprites 4 to 7. SetupSliderT needs direct
 * children named Background, Fill and Handle, each with an Image, and gives them sprites 0 to 2.
 * SetupTogglesT gives every toggle under theParent, inactive ones included, sprite 0 for its
 * background and 1 for its checkmark, and both graphics must be Images.
 */
using UnityEngine;
using UnityEngine.UI;

public static class UiSpriteUtil {

	// sprites[n] as the image, n+1 highlighted, n+2 pressed, n+3 disabled
	public static void SetupButtonS(Transform theButton, Sprite[] theSprites, int theIndex) {
		Button		button = theButton.GetComponent<Button>();
		SpriteState	state = new SpriteState();
		theButton.GetComponent<Image>().sprite = theSprites[theIndex];
		state.highlightedSprite = theSprites[theIndex + 1];
		state.pressedSprite = theSprites[theIndex + 2];
		state.disabledSprite = theSprites[theIndex + 3];
		button.transition = Selectable.Transition.SpriteSwap;
		button.spriteState = state;
	}

	public static void SetupSliderT(Transform theSlider, Sprite[] theSprites) {
		theSlider.Find("Background").GetComponent<Image>().sprite = theSprites[0];
		theSlider.Find("Fill").GetComponent<Image>().sprite = theSprites[1];
		theSlider.Find("Handle").GetComponent<Image>().sprite = theSprites[2];
		theSlider.GetComponent<Slider>().transition = Selectable.Transition.ColorTint;
	}

	public static void SetupTogglesT(Transform theParent, Sprite[] theSprites) {
		foreach(Toggle toggle in theParent.GetComponentsInChildren<Toggle>(true)) {
			((Image)toggle.targetGraphic).sprite = theSprites[0];
			((Image)toggle.graphic).sprite = theSprites[1];
			toggle.transition = Selectable.Transition.ColorTint;
		}
	}
}
