/*
 * Stores the device song library, two parallel arrays of song names and paths, as a binary file in
 * the app's persistent data folder. The first read of SaveLibrary.library loads the file, or
 * starts an empty library if the file is missing. SaveProfile writes the current library back,
 * loading it first if it was never read.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

[Serializable]
public class LibrarySong{
	/// <summary>
	/// Index i here names the file at pathSong[i]; both arrays stay null in a newly created
	/// library.
	/// </summary>
	public string[] nameSong;
	public string[] pathSong;
	public LibrarySong(){
	}
}

public  static class SaveLibrary {
	
	static bool _profileLoaded;
	
	
	static LibrarySong _library= null;
	
	public static LibrarySong library
	{
		get {
			if (!_profileLoaded)
			{
				LoadProfile();
			}
			return _library;
		}
		set{
			_library = value;
		}
	}

	public static void LoadProfile ()
	{
		Debug.Log (Application.persistentDataPath);
		if (File.Exists(Application.persistentDataPath + "/Library.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			using FileStream file = File.Open(Application.persistentDataPath + "/Library.dat", FileMode.Open);
			_library = (LibrarySong)bf.Deserialize(file);
			file.Close();
		}
		else
		{
			// New music list
			_library = new LibrarySong();
		}
		
		_profileLoaded = true;
	}
	
	public static void SaveProfile ()
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/Library.dat");
		bf.Serialize(file, library);
		file.Close();
	}

}
