/*
 * Checks that four scores entered out of order come back from the 17-byte array highest first,
 * with zeros in the places no score reached.
 */
using Xunit;

// the game keeps static state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HighScoreTests {
	[Fact]
	public void ScoresEnteredInOrderAreWrittenTo17BytesAndReadBack() {
		HighScoreTable theTable = new HighScoreTable(8);
		theTable.ClearTable();
		foreach( int theScore in new[] { 300, 99999, 1200, 131071 } ) {
			Assert.True(theTable.TestScore(theScore));
		}
		byte[] theBytes = theTable.MakeByteArrey(17);
		Assert.Equal(17, theBytes.Length);
		HighScoreTable theLoaded = new HighScoreTable(8);
		theLoaded.LoadByteArrey(theBytes, 17);
		Assert.Equal(new[] { 131071, 99999, 1200, 300, 0, 0, 0, 0 }, new[] { theLoaded[0], theLoaded[1], theLoaded[2], theLoaded[3], theLoaded[4], theLoaded[5], theLoaded[6], theLoaded[7] });
	}
}
