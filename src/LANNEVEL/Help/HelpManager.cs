/*
 * Shows a four-page help panel between two screen fades. Opening fades out, builds the page, title
 * and tab sprites on first use, shows the panel, fades in, then enables the close button; closing
 * disables the button first and runs the same fades in reverse. Tab clicks reach PageMove through
 * the UiTabButton delegate.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour {

	// public 

	public Texture2D	itsAlphaTexture;
	public UiButtonSwitcher	itsCloseButton;

	// unity serialize
	// none

	// private

	private readonly float	itsFadeTime = 0.125f;

	private GameObject		itsPanel;
	private Image			itsContent;
	private Sprite[]		itsHelpContents;
	private int				itsCurrentPage;

	private void Awake() {
		itsPanel = transform.Find("HelpPanel").gameObject;
		Sprite[]	tabsprites = GameSpriteProvider.GetTab();
		itsPanel.GetComponent<Image>().sprite
			= GameSpriteProvider.GetPlane();
		itsPanel.transform.Find("HelpFrame").GetComponent<Image>().sprite
			= GameSpriteProvider.GetUiFrame();
		UiSpriteUtil.SetupButtonS(itsPanel.transform.Find("PageButton1"), tabsprites, 0);
		UiSpriteUtil.SetupButtonS(itsPanel.transform.Find("PageButton2"), tabsprites, 0);
		UiSpriteUtil.SetupButtonS(itsPanel.transform.Find("PageButton3"), tabsprites, 0);
		UiSpriteUtil.SetupButtonS(itsPanel.transform.Find("PageButton4"), tabsprites, 0);
		UiSpriteUtil.SetupButtonS(itsPanel.transform.Find("CloseButton"), GameSpriteProvider.GetButtons(), 24);
		itsContent
			= itsPanel.transform.Find("HelpContent").GetComponent<Image>();
		GetComponent<UiTabButton>().SetDelegate(PageMove);
	}

	/// <summary>
	/// Before the sprites exist only the page index is kept; MakeSprites then shows that page.
	/// </summary>
	private void PageMove(int thePage) {
		itsCurrentPage = thePage;
		if( itsHelpContents != null ) {
			itsContent.sprite = itsHelpContents[thePage];
		}
	}

	private void MakeSprites() {
		Vector2 pivot = new Vector2(0.5f, 0.5f);
		float	ppu = 100.0f;
		SpriteMeshType smt = SpriteMeshType.FullRect;
		itsHelpContents = new Sprite[4];
		Texture2D tex = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
		for(int x = 0; x < 2; x++) {
			for(int y = 0; y < 2; y++) {
				// Pages fill a 2×2 grid of 512×480 cells; x=1, y=1 gives page 3 at texture rect
				// (513, 64, 510, 480), with y measured upward from the bottom edge.
				int	i = y * 2 + x;
				Rect r = new Rect(x * 512 + 1, 544 - y * 480, 512 - 2, 480);
				itsHelpContents[i] = Sprite.Create(tex, r, pivot, ppu, 0, smt);
			}
		}
		itsContent.sprite = itsHelpContents[itsCurrentPage];

		Rect imgr;
		Transform title = itsPanel.transform.Find("HelpLabel");
		// Title and tab labels come from a 60-pixel strip at y 2; the four tab labels sit at x 4,
		// 132, 260 and 388, each 120 wide.
		imgr = new Rect(514, 1 +  1, 512 - 4, 60);
		title.GetComponent<Image>().sprite
			= Sprite.Create(tex, imgr, pivot, ppu, 0, smt);

		float bx = 0;
		for(int i = 1; i < 5; i++) {
			Transform tabl = itsPanel.transform.Find("PageLabel" + i);
			imgr = new Rect(bx + 4, 1 +  1, 128 - 8, 60);
			tabl.GetComponent<Image>().sprite
				= Sprite.Create(tex, imgr, pivot, ppu, 0, smt);
			bx += 128; 
		}
	}

	public void OpenHelp() {
		GlobalFader.FadeOut(itsFadeTime, OpenHelpStep1);
	}
	private void OpenHelpStep1() {
		if( itsHelpContents == null ) {
			MakeSprites();
		}
		itsPanel.SetActive(true);
		GlobalFader.FadeIn(itsFadeTime, OpenHelpStep2);
	}
	private void OpenHelpStep2() {
		itsCloseButton.SetInteractable(true);
	}

	public void CloseHelp() {
		// Close is turned off before the fade and turned back on only after OpenHelp's final
		// fade-in completes.
		itsCloseButton.SetInteractable(false);
		GlobalFader.FadeOut(itsFadeTime, CloseHelpStep1);
	}
	private void CloseHelpStep1() {
		itsPanel.SetActive(false);
		GlobalFader.FadeIn(itsFadeTime, null);
	}
}
