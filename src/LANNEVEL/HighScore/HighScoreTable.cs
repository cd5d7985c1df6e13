/// <summary>
/// Keeps a fixed number of scores, best first; all are zero at start and after ClearTable, so a
/// score of 0 never enters. TestScore places a score that beats the lowest entry below any equal
/// ones, shifts lower entries down and drops the last. It records the place and score for
/// GetUpdate; otherwise GetUpdate gives (-1, 0). With 9,7,7,3, a 7 takes place 3, giving 9,7,7,7.
/// Packing gives each score theLength*8/size bits, so 16 bytes for 8 scores means 16 bits each.
/// </summary>
public class HighScoreTable {

	// private

	private int[]	itsScores;
	private int		itsUpdatePlace = -1;
	private int		itsUpdateScore = 0;

	public HighScoreTable(int theSize) {
		itsScores = new int[theSize];
	}

	// best first
	public int this[int theIndex] {
		get { return itsScores[theIndex]; }
	}

	public void ClearTable() {
		for(int i = 0; i < itsScores.Length; i++) {
			itsScores[i] = 0;
		}
		itsUpdatePlace = -1;
		itsUpdateScore = 0;
	}

	// a score above the lowest entry takes its place below equal ones, the rest move down
	public bool TestScore(int theScore) {
		itsUpdatePlace = -1;
		itsUpdateScore = 0;
		int last = itsScores.Length - 1;
		if( theScore <= itsScores[last] ) {
			return false;
		}
		int place = 0;
		while( theScore <= itsScores[place] ) {
			place++;
		}
		for(int i = last; place < i; i--) {
			itsScores[i] = itsScores[i - 1];
		}
		itsScores[place] = theScore;
		itsUpdatePlace = place;
		itsUpdateScore = theScore;
		return true;
	}

	public (int, int) GetUpdate() {
		return (itsUpdatePlace, itsUpdateScore);
	}

	public byte[] MakeByteArrey(int theLength) {
		byte[] bytes = new byte[theLength];
		int bits = theLength * 8 / itsScores.Length;
		for(int i = 0; i < itsScores.Length; i++) {
			BitArreyUtil.SetInt(bytes, i * bits, bits, itsScores[i]);
		}
		return bytes;
	}

	public void LoadByteArrey(byte[] theBytes, int theLength) {
		int bits = theLength * 8 / itsScores.Length;
		for(int i = 0; i < itsScores.Length; i++) {
			itsScores[i] = BitArreyUtil.GetInt(theBytes, i * bits, bits);
		}
		itsUpdatePlace = -1;
		itsUpdateScore = 0;
	}
}
