/*
 * Shared game state: DifficultyLevel.Level is a global setting, and GameManager.Instance, set in
 * Awake, gives other scripts the gameplay and player references.
 */
using UnityEngine;

public static class DifficultyLevel
{
	public static int Level = 5;
}

public class GameManager : MonoBehaviour {
	public static GameManager Instance;
	public GuitarGameplay guitarGameplay;

	public SongPlayer player;

	void Awake(){
		Instance = this;
	}


}
