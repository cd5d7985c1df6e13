/*
 * Reads and writes one whole byte file, named by the serialized itsFileName, inside
 * Application.persistentDataPath. ReadBytes gives null when the file does not exist.
 */
using System.IO;
using UnityEngine;

public class UserDataManager : MonoBehaviour {

	// public 

	// unity serialize

	[SerializeField]
	private string		itsFileName;

	// private

	private string FilePath() {
		return Path.Combine(Application.persistentDataPath, itsFileName);
	}

	public byte[] ReadBytes() {
		string path = FilePath();
		return File.Exists(path) ? File.ReadAllBytes(path) : null;
	}

	public void WriteBytes(byte[] theBytes) {
		File.WriteAllBytes(FilePath(), theBytes);
	}
}
