/*
 * Drives one cell of the board: showing it with a random arrow, letting the player click it, and
 * passing cuts from cell to cell along the arrows. A cell moves from STANDBY to PLACE to ACTIVE,
 * and from PLACE or ACTIVE into CUT, going back to STANDBY once the cut delay has passed. A cell
 * whose group is found cut off goes into FADE instead. Progress reaches the field through the
 * shared static itsCutSignal: 0 on a player cut, 1 after each cell is removed, and 2 when a chain
 * stops. The Test methods form a flood fill over itsNeighbors, which the field runs after each
 * removal.
 */
using System.Collections;
using UnityEngine;

public class GameCellController : MonoBehaviour {
	enum enumCellPhase {
		INIT,
		STANDBY,
		PLACE,
		ACTIVE,
		CUT,
		FADE
	}

	// ===============
	//  client object
	// ===============
	private BoxCollider2D itsCollider;
	private Transform itsArrowTransform;
	private SpriteRenderer itsRenderer;
    private SpriteRenderer itsArrowRenderer;

    // =============
    //  member data       
    // =============
    [ SerializeField ] private enumCellPhase itsPhase = enumCellPhase.INIT;
	[ SerializeField ] private int itsDirection = 0;
	/// <summary>
	/// Indexed like itsDirection. As wired by the field, 0 is the cell one row up (y+1), 1 the cell
	/// to the right, 2 the cell one row down and 3 the cell to the left. Entries past the board
	/// edge stay null.
	/// </summary>
	[ SerializeField ] private GameCellController[] itsNeighbors = new GameCellController[4];
	[ SerializeField ] private bool itsTestFlag = false;
	// constant data
	private readonly static Vector3[] itsEulerTable = { new Vector3(0, 0, 0), new Vector3(0, 0, 270), new Vector3(0, 0, 180), new Vector3(0, 0, 90) };
	private readonly static Color[] itsArrowColor = { Color.black, Color.red };
	// common parameter
	private static float itsCutDelay = 0.125f;
	// member function set
	private static System.Action<int> itsCutSignal;

    // ==========
    //  overrides
    // ==========
    void Awake() {
		itsCollider  = GetComponent<BoxCollider2D>();
		itsRenderer  = GetComponent<SpriteRenderer>();
        itsRenderer.sprite = GameSpriteProvider.GetCell();
        itsArrowTransform = transform.Find("GameCellArrow");
		itsArrowRenderer = itsArrowTransform.GetComponent<SpriteRenderer>();
        itsArrowRenderer.sprite = GameSpriteProvider.GetArrow();
        GetComponent<MouseClickReceiver>().SetDelegate(MouseClicked, null, null, null);
	}

	void Start () {
        ResetCell();
	}


	// ================
	//  public function
	// ================
	public void PlaceCell() {
		if(itsPhase == enumCellPhase.STANDBY) {
			itsDirection = UnityEngine.Random.Range(0, 4);
			itsArrowTransform.localEulerAngles = itsEulerTable[itsDirection];
			itsArrowRenderer.color = itsArrowColor[0];
			itsRenderer.enabled = true;
			itsArrowRenderer.enabled = true;
			itsPhase = enumCellPhase.PLACE;
		}
	}

	public void Activate() {
		if(itsPhase == enumCellPhase.PLACE) {
			itsCollider.enabled = true;
			itsPhase = enumCellPhase.ACTIVE;
		}
	}

	/// <summary>
	/// Called by the cell whose arrow points here. It returns true only when this cell was still
	/// present, which keeps the chain going; false ends it. Unlike a click, it sends no signal 0.
	/// </summary>
	public bool Cut() {
		bool theCutFlag = (itsPhase == enumCellPhase.PLACE || itsPhase == enumCellPhase.ACTIVE);
		if(theCutFlag) {
			itsArrowRenderer.color = itsArrowColor[1];
			itsCollider.enabled = false;
			itsPhase = enumCellPhase.CUT;
            StartCoroutine("CellCutSequence");
		}
		return theCutFlag;
	}

	private void MouseClicked(int theButton) {
		if(itsPhase == enumCellPhase.ACTIVE) {
			itsArrowRenderer.color = itsArrowColor[1];
			itsCollider.enabled = false;
			itsPhase = enumCellPhase.CUT;
            itsCutSignal(0);
            StartCoroutine("CellCutSequence");
        }
	}

	IEnumerator CellCutSequence() {
		bool theEndFlag = true;
		yield return new WaitForSeconds(itsCutDelay);
        AudioClipPlayer.PlayCut();
		itsRenderer.enabled = false;
		itsArrowRenderer.enabled = false;
		itsPhase = enumCellPhase.STANDBY;
        itsCutSignal(1);
        // Only the neighbor the arrow points to is cut. The others go from PLACE to ACTIVE, so any
        // cell next to a new gap becomes clickable.
        for (int i = 0; i < 4; ++i) {
            if (i == itsDirection) {
                if (itsNeighbors[i] != null && itsNeighbors[i].Cut()) {
                    theEndFlag = false;
                }
            }
            else {
                itsNeighbors[i]?.Activate();
            }
        }
		if(theEndFlag) {
			itsCutSignal(2);
		}
	}

	// ==============
	//  public method
	// ==============
	public void TestStart() {
		itsTestFlag = itsPhase == enumCellPhase.PLACE || itsPhase == enumCellPhase.ACTIVE || itsPhase == enumCellPhase.CUT;
	}

	/// <summary>
	/// Recursive flood fill in which the flag doubles as the visited mark. Each cell recurses at
	/// most once, so the walk ends, and it spreads only through cells that TestStart flagged.
	/// </summary>
	public void TestMark() {
		if(itsTestFlag) {
			itsTestFlag = false;
			for(int i=0; i<4; ++i) {
				itsNeighbors[i]?.TestMark();
			}
		}
	}

	/// <summary>
	/// Returns 0 for an empty cell, 1 for a present cell the fill reached, and 2 for a present cell
	/// left unreached, which then starts fading out.
	/// </summary>
	public int TestEnd() {
		int theStatus = 0;
		if(itsPhase == enumCellPhase.PLACE || itsPhase == enumCellPhase.ACTIVE || itsPhase == enumCellPhase.CUT) {
			if(itsTestFlag) {
				itsTestFlag = false;
				theStatus = 2;
				itsCollider.enabled = false;
				itsPhase = enumCellPhase.FADE;
                StartCoroutine("FadeOutSequence");
			}
			else {
				theStatus = 1;
			}
		}
		return theStatus;
	}

	/// <summary>
	/// Alpha falls by frame time, so the fade lasts about one second. The colour is set back to
	/// opaque afterwards so the cell shows normally when it is placed again.
	/// </summary>
	IEnumerator FadeOutSequence() {
		float theFadeAlpha = 1.0f;
		Color theFadeColor = new Color(1, 1, 1, 1);
        yield return null;
		while(0 < theFadeAlpha) {
			theFadeAlpha -= Time.deltaTime;
			if(0 <theFadeAlpha) {
				theFadeColor.a = theFadeAlpha;
				itsRenderer.color = theFadeColor;
			}
			else {
				itsRenderer.enabled = false;
				itsArrowRenderer.enabled = false;
			}
			yield return null;
		}
		theFadeColor.a = 1.0f;
		itsRenderer.color = theFadeColor;
        yield return null;
		itsPhase = enumCellPhase.STANDBY;
	}

    public void ResetCell() {
        itsRenderer.enabled = false;
        itsArrowRenderer.enabled = false;
        itsCollider.enabled = false;
        itsPhase = enumCellPhase.STANDBY;
    }

	public void SetNeighbor(int theDirection, GameCellController theNeighbor) {
		itsNeighbors[theDirection] = theNeighbor;
	}

	public static void SetupCells(System.Action<int> theCutSignal) {
		itsCutSignal = theCutSignal;
	}
}
