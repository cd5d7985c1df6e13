/*
 * Keeps the current score and the saved high-score table. Start loads the table from user data,
 * and the field calls GameStart, AddScore and GameEnd during a game. Once the result display
 * closes, a qualifying score is shown in the record display and saved.
 */
using UnityEngine;

public class GameScoreManager : MonoBehaviour {
    // =====================
    //  client object ref.
    // =====================
    public UserDataManager itsUserData;
    public NumberDisplay itsScoreDisplay;
	public ResultAction itsResultAction;
	public RecordDisplay itsRecordDisplay;

    // =====================
    //  member data
    // =====================
    private int itsScore = 0;
	private HighScoreTable itsHighScoreTable = new HighScoreTable(8);

    // =====================
    //  public function
    // =====================
    private void Start() {
		byte[] theUserData = itsUserData.ReadBytes();
		if(theUserData != null) {
			// Only data of exactly 17 bytes is loaded. Missing data, or data of any other length,
			// starts an empty table.
			if(theUserData.Length == 17) {
				itsHighScoreTable.LoadByteArrey(theUserData, 17);
			}
			else {
				itsHighScoreTable.ClearTable();
			}
		}
		else {
			itsHighScoreTable.ClearTable();
		}
		itsRecordDisplay.SetRecord(itsHighScoreTable);
	}

    public void GameStart() {
		itsScore = 0;
		itsScoreDisplay.SetValue(itsScore);
	}

	public void AddScore(int theScore) {
		itsScore = Mathf.Min( itsScore + theScore, 99999);
		itsScoreDisplay.SetValue(itsScore);
	}

	/// <summary>
	/// The remaining cut count passed in by the field is added as a bonus before the result is
	/// shown.
	/// </summary>
	public void GameEnd(int theBonus) {
		itsScore += theBonus;
		itsScoreDisplay.SetValue(itsScore);
		itsResultAction.ShowResult(itsScore, ResultClosed);
	}
	
	public void ClearDisplay() {
		itsScoreDisplay.ResetValue();
	}

	private void ResultClosed() {
		if(itsHighScoreTable.TestScore(itsScore)) {
			itsRecordDisplay.SetRecord(itsHighScoreTable);
			itsRecordDisplay.ShowRecord(true);
			itsUserData.WriteBytes(itsHighScoreTable.MakeByteArrey(17));
		}
	}
}
