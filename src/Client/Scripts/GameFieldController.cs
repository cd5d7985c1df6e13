/*
 * Builds the 20 by 20 board and runs each game on it: placing cells, reacting to cell signals,
 * scoring cut-off groups and ending the game. GameStart activates the border cells. Each cut then
 * drives CellPeriod, which moves the field phase, counts the remaining cuts and runs CellTest
 * after every removal. When cuts run out or no interior cell stays connected, GameEndSequence
 * waits out the busy time, passes the remaining cuts to the score manager and calls the end
 * delegate.
 */
using System.Collections;
using UnityEngine;

public class GameFieldController : MonoBehaviour {
	enum enumFieldPhase {
		INIT,
		STANDBY,
		RUN,
		CUT,
		END
	}

	// ================
	//  client objects
	// ================
	public GameObject itsCellPrefab;
	public GameObject itsFieldGuard;
	public NumberDisplay itsRemainDisplay;
	private GameScoreManager itsScoreManager;

	// =============
	//  member data
	// =============
	[ SerializeField ] private GameCellController[] itsGameCells = new GameCellController[ 400 ];
	[ SerializeField ] private int itsCutRemain = 0;
	[ SerializeField ] private float itsGameBusyTime = 0.0f;
	[ SerializeField ] private bool itsGameEndFlag = false;
	[ SerializeField ] private enumFieldPhase itsPhase = enumFieldPhase.INIT;
	private System.Action itsGameEndSignal;

	// ==========
	//  overrides
	// ==========
	void Awake () {
		itsScoreManager = GetComponent<GameScoreManager>();
	}

	void Start () {
		Transform theParent = transform.Find("GameCells");
		Vector3 thePosition = new Vector3(0, 0, 0);
        GameObject theGameCell;
        GameCellController theCellCtrl;
        for (int iy=0; iy<20; ++iy) {
			thePosition.y = iy;
			for (int ix=0; ix<20; ++ix) {
				int theSerial = iy*20+ix;
				thePosition.x = ix;
				theGameCell = Instantiate(itsCellPrefab, theParent);
				theGameCell.name = "GameCell_" + theSerial.ToString("D3");
				theGameCell.transform.localPosition = thePosition;
				itsGameCells[theSerial] = theGameCell.GetComponent<GameCellController>();
			}
		}

		// Each cell registers itself in its neighbors' arrays. As a result, neighbor 0 of a cell
		// is the cell at y+1, neighbor 1 at x+1, neighbor 2 at y-1 and neighbor 3 at x-1.
		for (int iy=0; iy<20; ++iy) {
			for (int ix=0; ix<20; ++ix) {
				int theSerial = iy*20+ix;
				theCellCtrl = itsGameCells[theSerial];
				if(0 < iy) itsGameCells[theSerial - 20].SetNeighbor(0, theCellCtrl);
				if(0 < ix) itsGameCells[theSerial -  1].SetNeighbor(1, theCellCtrl);
				if(iy < 19) itsGameCells[theSerial + 20].SetNeighbor(2, theCellCtrl);
				if(ix < 19) itsGameCells[theSerial +  1].SetNeighbor(3, theCellCtrl);
			}
		}

		GameCellController.SetupCells(CellPeriod);
		itsPhase = enumFieldPhase.STANDBY;
	}


	// ================
	//  public function
	// ================
	public void GameStart() {
		for(int i=0; i<400; ++i) {
			itsGameCells[i].PlaceCell();
		}
		// Together these cover each of the 76 border cells once. For i from 0 to 18, i walks the
		// bottom row, 399-i the top row, 19+i*20 the right column and 20+i*20 the left column; i=0
		// gives cells 0, 399, 19 and 20.
		for(int i=0; i<19; ++i) {
			itsGameCells[ i].Activate();
			itsGameCells[399-i].Activate();
			itsGameCells[19+i*20].Activate();
			itsGameCells[20+i*20].Activate();
		}
		itsGameBusyTime = 0.0f;
		itsGameEndFlag = false;
		itsFieldGuard.SetActive(false);
		itsCutRemain = 20;
		itsRemainDisplay.SetValue(itsCutRemain);
		itsScoreManager.GameStart();
        AudioClipPlayer.PlayStart();
        itsPhase = enumFieldPhase.RUN;
	}

	/// <summary>
	/// Status 0 costs one cut and raises the guard while the chain runs. Status 1 runs the
	/// connectivity test. Status 2 either ends the game or lowers the guard and returns to RUN,
	/// blinking the counter with an alert when 1 to 3 cuts remain.
	/// </summary>
	void CellPeriod(int theStatus) {
		switch(theStatus) {
		case 0: itsPhase = enumFieldPhase.CUT;
                itsFieldGuard.SetActive(true);
                itsCutRemain--;
                itsRemainDisplay.SetValue(itsCutRemain);
                break;
		case 1: CellTest(); break;
		case 2: if(itsCutRemain < 1) {
					itsGameEndFlag = true;
				}
                if (itsCutRemain <= 3 && 0 < itsCutRemain) {
                    itsRemainDisplay.Blink(3);
                    AudioClipPlayer.PlayAlart();
                }
                if (itsGameEndFlag) {
                    itsPhase = enumFieldPhase.END;
                    // Max keeps a later busy time set by CellTest, so a running fade can finish
                    // before the end sequence starts.
                    itsGameBusyTime = Mathf.Max(itsGameBusyTime, Time.time + 0.5f);
                    StartCoroutine("GameEndSequence");
                }
                else {
                    itsFieldGuard.SetActive(false);
                    itsPhase = enumFieldPhase.RUN;
                }
                break;
		}
	}

	IEnumerator GameEndSequence() {
		yield return new WaitWhile(() => Time.time < itsGameBusyTime);
		itsScoreManager.GameEnd(itsCutRemain);
		yield return new WaitForSeconds(3.5f);
		itsPhase = enumFieldPhase.STANDBY;
		itsGameEndSignal();
	}

	void CellTest() {
		int theCutCount = 0;
		int theFadeCount = 0;
		int theSerial;
		for(theSerial=0; theSerial<399; ++theSerial) {
			itsGameCells[theSerial].TestStart();
		}
		for(int i=0; i<19; ++i) {
			itsGameCells[i      ].TestMark();
			itsGameCells[399-i  ].TestMark();
			itsGameCells[19+i*20].TestMark();
			itsGameCells[20+i*20].TestMark();
		}
		// Only the 18 by 18 interior is judged. Present interior cells that the fill did not reach
		// from the border are cut off, and they fade.
		for(int iy=1; iy<19; ++iy) {
			for(int ix=1; ix<19; ++ix) {
				theSerial = iy*20+ix;
				switch(itsGameCells[theSerial].TestEnd()) {
				case 1: theCutCount++; break;
				case 2: theFadeCount++; break;
				}
			}
		}
		// Score grows with the square of the faded count, and cuts grow with its floored square
		// root. For example, 5 faded cells give 25 points and 2 cuts.
		if(0 < theFadeCount) {
			itsScoreManager.AddScore(theFadeCount * theFadeCount);
			itsCutRemain += Mathf.FloorToInt(Mathf.Sqrt(theFadeCount));
			itsRemainDisplay.SetValue(itsCutRemain);
            itsGameBusyTime = Time.time + 1.5f;
            AudioClipPlayer.PlayFade(Mathf.Min(theFadeCount, 100) * 0.01f);
		}
		// No present interior cell still connected to the border, so the next status 2 ends the
		// game.
		if(theCutCount == 0) {
			itsGameEndFlag = true;
		}
	}

    public void CleanField() {
        for(int i=0; i<400; ++i) {
            itsGameCells[i].ResetCell();
        }
        itsRemainDisplay.ResetValue();
        itsScoreManager.ClearDisplay();
    }

	/// <summary>
	/// In RUN this ends the game with no remaining cuts as a bonus and returns false. It returns
	/// true only when the field is already ending, and in other phases it does nothing.
	/// </summary>
	public bool GameAbort() {
		bool theRequest = false;
		if(itsPhase == enumFieldPhase.RUN) {
			itsPhase = enumFieldPhase.END;
			itsCutRemain = 0;
			itsRemainDisplay.SetValue(itsCutRemain);
			itsGameBusyTime = Mathf.Max(itsGameBusyTime, Time.time + 0.5f);
			StartCoroutine("GameEndSequence");
		}
		else if(itsPhase == enumFieldPhase.END) {
			theRequest = true;
		}
		return theRequest;
	}

	public void SetDelegate(System.Action theGameEndSignal) {
		itsGameEndSignal = theGameEndSignal;
	}
}
