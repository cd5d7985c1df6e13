/*
 * Runs the application-level flow: the opening fade, enabling the UI, starting games and quitting.
 * The phase moves from OPENING to READY to RUN, then back to READY through GameEnded, or on to
 * ENDING and QUIT. Quitting mid-game is deferred: the field finishes its end sequence first, and
 * GameEnded then runs the quit sequence instead of returning to READY.
 */
using System.Collections;
using UnityEngine;

public class GameMasterController : MonoBehaviour {
	enum enumGamePhase {
		INIT,
		OPENING,
		READY,
		RUN,
		ENDING,
		QUIT
	}

    // =====================
    //  client object ref.
    // =====================
    public UiButtonSwitcher itsQuitButton;
    public UiButtonSwitcher itsHelpButton;
    public UiButtonSwitcher itsRecordButton;
    public UiButtonSwitcher itsStartButton;
    public UiButtonSwitcher itsAudioButton;
    public UiButtonSwitcher itsWinSizeButton;

    // =====================
    //  member data
    // =====================
    private GameFieldController itsGameField;
    [ SerializeField ] private bool itsQuitRequest = false;
    [ SerializeField ] private enumGamePhase itsGamePhase = enumGamePhase.INIT;
    // =====================
    //  events
    // =====================
    private void Awake() {
		itsGameField = GetComponent<GameFieldController>();
		itsGameField.SetDelegate(GameEnded);
		itsGamePhase = enumGamePhase.OPENING;
        // The opening sequence starts only after the fader's start delegate fires and its 0.5 s
        // fade-in completes.
        GlobalFader.SetStartDelegate( () => {
            GlobalFader.FadeIn( 0.5f, () => {
                StartCoroutine( "OpeningSequence" );
            });
        });
    }

    IEnumerator OpeningSequence() {
        yield return new WaitForSeconds(0.1f);
        GlobalFader.SetDefaultColor( new Color( 0.86667f, 0.86667f, 0.86667f, 1.0f));
        itsQuitButton.SetInteractable(true);
        itsHelpButton.SetInteractable(true);
        itsRecordButton.SetInteractable(true);
        itsStartButton.SetInteractable(true);
        itsAudioButton.SetInteractable(true);
        itsWinSizeButton.SetInteractable(true);
        GetComponent<MouseClickDispatcher>().SetActive(true);
        itsGamePhase = enumGamePhase.READY;
    }

    public void CommandStart() {
		if(itsGamePhase == enumGamePhase.READY) {
			itsGamePhase = enumGamePhase.RUN;
			StartCoroutine("GameStartSequence");
		}
	}

	/// <summary>
	/// Clears the field and pauses before starting. Record and start stay disabled until GameEnded
	/// turns them back on.
	/// </summary>
	IEnumerator GameStartSequence() {
        yield return null;
        itsRecordButton.SetInteractable(false);
        itsStartButton.SetInteractable(false);
		yield return new WaitForSeconds(0.1f);
		itsGameField.CleanField();
        yield return new WaitForSeconds(0.4f);
		itsGameField.GameStart();
	}

	/// <summary>
	/// During RUN, a press while the field is running aborts the game, and play later returns to
	/// READY. Only when GameAbort reports the field already ending is all input locked, and
	/// itsQuitRequest then makes GameEnded quit.
	/// </summary>
	public void CommandQuit() {
		if(itsGamePhase == enumGamePhase.READY) {
			itsGamePhase = enumGamePhase.ENDING;
			StartCoroutine("GameQuitSequence");
		}
		else if(itsGamePhase == enumGamePhase.RUN) {
			if(itsGameField.GameAbort()) {
				GetComponent<MouseClickDispatcher>().SetActive(false);
				itsQuitButton.SetInteractable(false);
				itsHelpButton.SetInteractable(false);
				itsRecordButton.SetInteractable(false);
				itsStartButton.SetInteractable(false);
				itsAudioButton.SetInteractable(false);
				itsWinSizeButton.SetInteractable(false);
				itsQuitRequest = true;
			}
		}
	}

	IEnumerator GameQuitSequence() {
		// Skips locking the input when CommandQuit already did it.
		if(!itsQuitRequest) {
            yield return null;
            GetComponent<MouseClickDispatcher>().SetActive(false);
			itsQuitButton.SetInteractable(false);
			itsHelpButton.SetInteractable(false);
			itsRecordButton.SetInteractable(false);
			itsStartButton.SetInteractable(false);
			itsAudioButton.SetInteractable(false);
			itsWinSizeButton.SetInteractable(false);
		}
		yield return new WaitForSeconds(0.1f);
		itsGameField.CleanField();
		yield return new WaitForSeconds(0.4f);
		itsGamePhase = enumGamePhase.QUIT;
		// Application.Quit has no effect in the editor, so a message is printed instead.
		if(Application.isEditor) {
			print("QUIT");
		}
		else {
			Application.Quit();
		}
	}

	/// <summary>
	/// Called by the field at the end of its end sequence.
	/// </summary>
	void GameEnded() {
		if(itsQuitRequest) {
			itsGamePhase = enumGamePhase.ENDING;
			StartCoroutine("GameQuitSequence");
		}
		else {
			itsGamePhase = enumGamePhase.READY;
			itsRecordButton.SetInteractable(true);
			itsStartButton.SetInteractable(true);
		}
	}
}
