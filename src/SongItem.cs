/*
 * One row in the built-in song list, tied by ID to an entry of the gameplay playlist.
 * LoadSongCorourtine marks the row as downloaded if that entry already has a clip; otherwise it
 * looks for a .wav named after the song in persistent data and loads it into the entry.
 * DownloadSong fetches an mp3 from songServer, saves it as that .wav and fills the entry.
 * ToggleClick makes this the selected row and shows either the play button or the download button
 * of SelectSongWindow.
 */
using UnityEngine;
using System.Collections;

public class SongItem : MonoBehaviour {


	public UILabel nameSong;
	string songName;
	public int ID;
	public string songServer = "https://songs.example/files/";

	public UIToggle toggleButton;

	bool downloaded;
	
	
	
	/// <summary>
	/// Setting this also updates the label. The value names both the server file and the local
	/// .wav.
	/// </summary>
	public string NameSong{
		get{
			return songName;
		}
		set{
			songName = value;
			nameSong.text = songName;
		}
	}
	
	public bool Downloaded{
		get{
			return downloaded;
		}
		set{
			downloaded = value;
		}
	}
	
	
	// Use this for initialization
	void Start () {
	
	}
	

	
	public void PlayClick(){

		WindowManager.Instance.ShowWindow(WindowName.InGame);
		GameManager.Instance.guitarGameplay.StartPlaying(ID);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void StartDownload(){
		NoticeWindow.Instance.Title = "DownLoading...Please wait and don't turn off screen or quit game";
		NoticeWindow.Instance.Fail = false;
		WindowManager.Instance.ShowPopup(WindowName.Notice);
		StartCoroutine(DownloadSong());
	}
	
	public void LoadSong()
	{
		StartCoroutine(LoadSongCorourtine());
	}
	

	public void ToggleClick(){
		// Only a toggle turning on changes the selection; turning off leaves selectingSong as it
		// was.
		if (toggleButton.value)
		{
			if (Downloaded)
			{
				SelectSongWindow.Instance.playGuitarSongButton.gameObject.SetActive(true);
				SelectSongWindow.Instance.downloadGuitarSongButton.gameObject.SetActive(false);
			}
			else{
				SelectSongWindow.Instance.playGuitarSongButton.gameObject.SetActive(false);
				SelectSongWindow.Instance.downloadGuitarSongButton.gameObject.SetActive(true);
			}
			SelectSongWindow.Instance.selectingSong = this;
		}
	}
	
	public IEnumerator LoadSongCorourtine(){
		SongData[] playlist = GameManager.Instance.guitarGameplay.Playlist;
		if (playlist[ID].BackgroundTrack!=null)
		{
			Downloaded = true;
			yield return null;
		}
		else{
			WWW www = new WWW("file:///" + Application.persistentDataPath +"/" + NameSong + ".wav");
			yield return www;
			if (www.error == null)
			{
				Debug.Log(www.audioClip);
				AudioClip audio = www.audioClip;
				playlist[ID].BackgroundTrack = audio;
				Downloaded = true;
			}
			else{
				Downloaded = false;
			}
			www.Dispose();
		}
	}
	
	public IEnumerator DownloadSong(){
		// Spaces become %20 only in the URL. E.g. My Song fetches My%20Song.mp3 but is saved as My
		// Song.wav.
		string fileName = NameSong.Replace (" ", "%20");
		WWW www = new WWW (songServer + fileName+ ".mp3");
		yield return www;
		Debug.Log(songServer + fileName+ ".mp3");
		Debug.Log (www.error);
		if (www.error == null)
		{
			AudioClip audio = www.audioClip;

			SavWav.Save(Application.persistentDataPath + "/" + NameSong+ ".wav" , audio);
			
			
			SongData[] playlist = GameManager.Instance.guitarGameplay.Playlist;
			playlist[ID].BackgroundTrack = audio;
			Downloaded =true;

			WindowManager.Instance.ShowLastWindow();

			SelectSongWindow.Instance.ShowListMusic(true);
			// If the row is still toggled on, the play button replaces the download button.
			ToggleClick();
		}
		else{
			Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
			NoticeWindow.Instance.Title = "Download failed! Check your internet connection";
			// On failure the notice popup stays on the stack, with Fail set, instead of being
			// closed.
			NoticeWindow.Instance.Fail = true;
		}
		www.Dispose();

		
	}
	
}
