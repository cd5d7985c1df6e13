/// <summary>
/// Packs bits and small unsigned integers into a byte array by bit position, where position p lives
/// in byte p/8; positions past the array end are ignored on write and read back as false.
/// </summary>
public static class BitArreyUtil {
	private static readonly byte[] itsBitTableP = new byte[8] {
		  1,   2,   4,   8,   16,  32,  64, 128
	};
	private static readonly byte[] itsBitTableN = new byte[8] {
		254, 253, 251, 247, 239, 223, 191, 127
	};

	public static void SetBit(byte[] theByteArrey, int thePosition, bool theValue) {
		int	n0 = thePosition / 8;
		int	n1 = thePosition % 8;
		if( n0 < theByteArrey.Length ) {
			if( theValue ) {
				theByteArrey[n0] |= itsBitTableP[n1];
			}
			else {
				theByteArrey[n0] &= itsBitTableN[n1];
			}
		}
	}

	public static bool GetBit(byte[] theByteArrey, int thePosition) {
		bool	theResult = false;
		int n0 = thePosition / 8;
		int n1 = thePosition % 8;
		if( n0 < theByteArrey.Length ) {
			theResult = 0 < (theByteArrey[n0] & itsBitTableP[n1]);
		}
		return theResult;
	}

	/// <summary>
	/// Writes the lowest theLength bits of theValue most-significant first: SetInt(a, 4, 3, 5) sets
	/// bits 4, 5, 6 to 1, 0, 1, and GetInt(a, 4, 3) reads them back as 5.
	/// </summary>
	public static void SetInt(byte[] theByteArrey, int thePosition, int theLength, int theValue) {
		int p = thePosition + theLength - 1;
		int v = theValue;
		for(int i = 0; i < theLength; i++) {
			SetBit(theByteArrey, p - i, 0 < v % 2);
			v = v / 2;
		}
	}

	public static int GetInt(byte[] theByteArrey, int thePosition, int theLength) {
		int	v = 0;
		for(int i = 0; i < theLength; i++) {
			v *= 2;
			if( GetBit(theByteArrey, thePosition + i) ) {
				v += 1;
			}
		}
		return v;
	}
}
