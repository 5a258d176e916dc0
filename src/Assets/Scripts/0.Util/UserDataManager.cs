/*
 * Reads and writes one byte file in the application's persistent data folder, and reading gives
 * null when the file is absent.
 */
using System.IO;
using UnityEngine;

public class UserDataManager : MonoBehaviour {
	
	[SerializeField] private string itsFileName = "UserData.bin";
	
	// .. Public Methods
	public byte[] ReadBytes(){
		
		string thePath = MakePath();
		return File.Exists(thePath) ? File.ReadAllBytes(thePath) : null;
	}
	
	public void WriteBytes(byte[] theBytes){
		File.WriteAllBytes(MakePath(), theBytes);
	}
	
	private string MakePath(){
		return Path.Combine(Application.persistentDataPath, itsFileName);
	}
}
