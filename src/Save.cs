/*
 * Keeps best scores, keyed by string, in a dictionary saved as a binary file in the persistent
 * data folder. MyProfile starts null, so LoadProfile must run before it is read or saved; if the
 * file is missing, LoadProfile starts an empty table. InitAd and NewPlay are shared flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

[Serializable]
public class BestScore{
	public Dictionary<string,float> listBest = new Dictionary<string, float>();
	public BestScore(){
	}
}

public static class SaveManager {
	public static bool InitAd = false;
	public static bool NewPlay = true;
	
	public static BestScore MyProfile;
	
	public static void LoadProfile ()
	{
		if (File.Exists(Application.persistentDataPath + "/BestScore.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			using FileStream file = File.Open(Application.persistentDataPath + "/BestScore.dat", FileMode.Open);
			MyProfile = (BestScore)bf.Deserialize(file);
			file.Close();
		}
		else
		{
			// New best score list
			MyProfile = new BestScore();
		}

	}
	
	public static void SaveProfile ()
	{
		// Save score data
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/BestScore.dat");
		bf.Serialize(file, MyProfile);
		file.Close();
	}

}
