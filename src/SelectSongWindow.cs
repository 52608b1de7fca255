/*
 * Drives the song selection screen, which offers two lists: built-in guitar songs from the
 * gameplay playlist, and mp3 files found on the device. Start wires up the button clicks and
 * spawns one list item per playlist entry through coroutines. It also prepares an mp3-filtered
 * file browser and requests a banner ad. Device songs are listed from SaveLibrary, or a device
 * scan is started through GetMusic behind a notice popup. Picking a device file loads it as an
 * audio clip, runs the music analyzer on it, switches to the in-game window and starts play.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class SelectSongWindow : BaseWindow {

	public static SelectSongWindow Instance;
	public GameObject songItem;
	public UIGrid gridListGuitar;
	public GameObject listGuitarSongObj;
	public GameObject listGuitarSong_sub;
	public UIButton backGuitarListButton;
	public UIButton playGuitarSongButton;
	public UIButton downloadGuitarSongButton;
	
	public SongItem selectingSong;
	
	public UIButton backYourSong;
	public UIButton playYourSong;
	
	
	public GameObject itemLocalSong;
	public GameObject listLocalSong;
	public GameObject listLocalSong_sub;
	public UIGrid gridListLocal;


	public string yourNameSong;
	
	public GameObject modeObj;
	
	public UIButton refreshButton;
	
	public ItemInFolder selectingYourSong;

	/// <summary>
	/// OnShow shows an interstitial ad only when this equals exactly 5, then resets it to 0.
	/// </summary>
	public int numShowAds;
	

	public UIButton yourSong;
	public UIButton guitarSong;

	public FileBrowser fileBrowser;
	
	
	void Awake(){
		Instance=this;
	}
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(yourSong.gameObject).onClick+=SelectYourSong;
		UIEventListener.Get(refreshButton.gameObject).onClick += RefreshLibrary;
		UIEventListener.Get(guitarSong.gameObject).onClick+=GuitarSong;
		UIEventListener.Get(backGuitarListButton.gameObject).onClick+=BackClick;
		UIEventListener.Get(backYourSong.gameObject).onClick+=BackYourSongClick;
		UIEventListener.Get(playGuitarSongButton.gameObject).onClick+=PlaySong;
		UIEventListener.Get(downloadGuitarSongButton.gameObject).onClick+=DownloadSong;
		UIEventListener.Get(playYourSong.gameObject).onClick+=PlayYourSong;
		// One item per playlist entry; the item's ID is its playlist index, which SongItem uses to
		// read and fill Playlist[ID].
		SongData[] list = GameManager.Instance.guitarGameplay.Playlist;
		for (int i =0 ; i <list.Length ; i++)
		{
			LoadListSong(i,list[i]);
		}
		
		fileBrowser = new FileBrowser();
		fileBrowser.SelectionPattern = "*.mp3";
		AdsAdmob.RequestBannerAd ();
	}

	/// <summary>
	/// Always rescans the device, whereas SelectYourSong rescans only when no library has been
	/// filled yet.
	/// </summary>
	private void RefreshLibrary(GameObject go){
		NoticeWindow.Instance.Title = "Finding mp3 file on device. Please wait...";
		NoticeWindow.Instance.Fail = false;
		WindowManager.Instance.ShowPopup(WindowName.Notice);
		GetMusic.Instance.GetFile ();

	}

	// Update is called once per frame
	void Update () {
	
	}
	
	void SelectYourSong(GameObject go){
		ShowSelectSong(true);
		// A null name array means a fresh LibrarySong that was never filled, so a scan is started
		// behind a notice popup instead of listing.
		if (SaveLibrary.library.nameSong == null)
		{
			NoticeWindow.Instance.Title = "Finding mp3 file on device. Please wait...";
			NoticeWindow.Instance.Fail = false;
			WindowManager.Instance.ShowPopup(WindowName.Notice);
			GetMusic.Instance.GetFile ();

		}
		else{
			// Passes loading false so the window stack is left alone, since no notice popup was
			// opened on this path.
			ShowListMusicDevice (SaveLibrary.library.nameSong,SaveLibrary.library.pathSong,false);
		}

	}
	
	void GuitarSong(GameObject go){
		ShowListMusic(true);
	}
	
	void BackClick(GameObject go){
		ShowListMusic(false);
	}
	
	void BackYourSongClick(GameObject go){
		ShowSelectSong(false);
	}
	
	void PlaySong(GameObject go){
		selectingSong.PlayClick();
	}
	void PlayYourSong(GameObject go){
		selectingYourSong.ButtonClick();
	}
	void DownloadSong(GameObject go){
		selectingSong.StartDownload();
	}
	
	void LoadListSong(int index, SongData song){
		StartCoroutine(LoadSong(index, song));
	}
	
	/// <summary>
	/// The category buttons show exactly when this list is hidden, so the list and those buttons
	/// never show together.
	/// </summary>
	public void ShowListMusic(bool on){
		listGuitarSongObj.SetActive(on);
		listGuitarSong_sub.SetActive(on);
		ShowButtonType(!on);
	}
	
	public void ShowSelectSong(bool on){
		listLocalSong.SetActive(on);
		listLocalSong_sub.SetActive(on);
		ShowButtonType(!on);
	}
	
	public void ShowButtonType(bool on){
		yourSong.gameObject.SetActive(on);
		guitarSong.gameObject.SetActive(on);
	}

	/// <summary>
	/// Each time the window opens, both lists start collapsed; the last call leaves the category
	/// buttons visible.
	/// </summary>
	public override void OnShow ()
	{
		ShowListMusic (false);
		ShowSelectSong (false);
		if (numShowAds == 5)
		{
			AdsAdmob.ShowInterstitial();
			numShowAds =0;
		}
	}


	IEnumerator LoadSong(int index, SongData song){
		GameObject go = Instantiate(songItem) as GameObject;
		SongItem item = go.GetComponent<SongItem>();
		// Zero-padded, e.g. index 7 becomes 00007, so name order matches index order.
		item.name = index.ToString("00000");
		item.ID = index;
		item.NameSong=song.Name;
		item.transform.parent = gridListGuitar.transform;
		item.transform.localScale = new Vector3(1,1,1);
		item.transform.localPosition = Vector3.zero;
		
		Destroy(item.gameObject.GetComponent<UIPanel>());
		gridListGuitar.Reposition();
		// The item starts loading its audio only after this frame ends, once it is placed in the
		// grid.
		yield return new WaitForEndOfFrame();
		StartCoroutine(item.LoadSongCorourtine());
	}


	
	
	//**************************************//
	//      Get file
	//**************************************//
	public void ShowListFile(){
		int i =0;
		for (int j =0; j<fileBrowser.m_directories.Length; j++)
		{
			i++;
			StartCoroutine(LoadListItemInFolder(fileBrowser.m_directories[j],i));
		}
		ShowSelectSong(true);

		
	}

	/// <summary>
	/// pathSong must have at least as many entries as nameSong. When loading is true, the topmost
	/// stacked window is closed first.
	/// </summary>
	public void ShowListMusicDevice(string[] nameSong , string[] pathSong , bool loading){
		if (loading)
		{
			WindowManager.Instance.ShowLastWindow();
		}
		ShowSelectSong(true);
		int i =0;
		// Clears the grid right away; each coroutine below clears again before its 0.1 s wait.
		DelListItemInFolder ();
		for (int j =0; j<nameSong.Length; j++)
		{
			i++;
			StartCoroutine(LoadListItemInFolder(nameSong[j], pathSong[j], i));
		}

	}
	public void DelListFolder(){
		int childs = gridListLocal.transform.childCount;
		for (int i = childs - 1; i >=0 ; i--)
		{
			Destroy(gridListLocal.transform.GetChild(i).gameObject);
		}
	}
	
	IEnumerator LoadListItemInFolder(string name , int index){
		// Runs as soon as the coroutine starts, so all coroutines started in one loop clear the
		// grid before any of them adds its item after the wait. Items from the same batch
		// therefore stay.
		DelListItemInFolder ();
		yield return new WaitForSeconds(0.1f);
		GameObject go = Instantiate (itemLocalSong) as GameObject;
		ItemInFolder item = go.GetComponent<ItemInFolder>();
		item.Name =name;
		// E.g. index 3 with name Music gives 003Music, so name order follows loop order.
		item.name = index.ToString("000") + name;
		item.index = index;
		item.transform.parent = gridListLocal.transform;
		item.transform.localScale = new Vector3(1,1,1);
		item.transform.localPosition = Vector3.zero;
		Destroy(item.gameObject.GetComponent<UIPanel>());
		
		yield return new WaitForEndOfFrame();
		gridListLocal.Reposition();
		
		
	}

	IEnumerator LoadListItemInFolder(string name, string path, int index){
		DelListItemInFolder ();
		yield return new WaitForSeconds(0.1f);
		GameObject go = Instantiate (itemLocalSong) as GameObject;
		ItemInFolder item = go.GetComponent<ItemInFolder>();
		item.Name = name;
		item.Url = path;
		item.name = index.ToString("000") + name;
		item.index = index;
		item.transform.parent = gridListLocal.transform;
		item.transform.localScale = new Vector3(1,1,1);
		item.transform.localPosition = Vector3.zero;
		Destroy(item.gameObject.GetComponent<UIPanel>());
		
		yield return new WaitForEndOfFrame();
		gridListLocal.Reposition();
	}

	public void DelListItemInFolder(){
		int childs = gridListLocal.transform.childCount;
		for (int i = childs - 1; i >=0 ; i--)
		{
			Destroy(gridListLocal.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Climbs from the current directory to the ancestor at depth parentIndex. E.g. with five path
	/// parts (last index 4) and parentIndex 1, GetDirectoryName runs for i = 4, 3 and 2, three
	/// times.
	/// </summary>
	public void SelectFolder(GameObject go , float parentIndex)
	{
		string currentFolder = fileBrowser.m_currentDirectory;
		int  indexCurrentFolder =fileBrowser.m_currentDirectoryParts.Length-1;
		for (int i = indexCurrentFolder ; i >parentIndex;i--)
		{
			currentFolder = Path.GetDirectoryName(currentFolder);
		}
		Debug.Log (currentFolder);
		fileBrowser.SetNewDirectory(currentFolder);
		fileBrowser.SwitchDirectoryNow();
		ShowListFile();

	}
	
	public void SelectFolderInFolder(GameObject go, float index)
	{
		// Descends into the clicked child folder, using the name stored on its item.
		fileBrowser.SetNewDirectory(Path.Combine(fileBrowser.m_currentDirectory, go.GetComponent<ItemInFolder>().Name));
		fileBrowser.SwitchDirectoryNow();
		ShowListFile();
	}
	
	public void SelectFileInFolder(GameObject go, float index){

		ItemInFolder result = go.GetComponent<ItemInFolder>();
		Debug.Log("Intem: " + result);
		yourNameSong = result.Name;
		// Loads from the item's Url; the name is stored first because the coroutine reads
		// yourNameSong only when it starts play.
		StartCoroutine (FileSelectedCallback (result.Url));
		
	}


	protected IEnumerator FileSelectedCallback(string path)
	{		
		// Stops current play and resets the analyzer before a new clip is handed to them.
		GameManager.Instance.guitarGameplay.StopPlaying();
		MusicAnalyzer analyzer = MusicAnalyzer.Instance;
		analyzer.Reset();
		

		
		NoticeWindow.Instance.Title = "Loading...";
		NoticeWindow.Instance.Fail = false;
		WindowManager.Instance.ShowPopup(WindowName.Notice);
		
		// Yields one frame so the Loading popup is shown before the file is read.
		yield return null;
		float wwwStart = Time.realtimeSinceStartup;
		WWW www = new WWW ("file://"+path);
		
		while (!www.isDone)
		{
			yield return www;
		}
		float wwwEnd = Time.realtimeSinceStartup;
		// Decoded as MPEG audio, not 3D and not streamed.
		AudioClip clip =  www.GetAudioClip(false,false,AudioType.MPEG);
		float clipEnd = Time.realtimeSinceStartup;
		www.Dispose();
		string[] parts = path.Split(Path.DirectorySeparatorChar);
		// Named after the last path segment, e.g. Music/a.mp3 gives a.mp3.
		clip.name = parts[parts.Length-1];
		
		float analysisStart = Time.realtimeSinceStartup;
		MyTimer.WWW = wwwEnd - wwwStart;
		MyTimer.WWWAudioClip = clipEnd - wwwEnd;
		// Taken before StartAnalysis, so this spans only the time from clip creation to this
		// point.
		MyTimer.TotalAnalysis = analysisStart - clipEnd;
		SongData data = new SongData();
		data.BackgroundTrack = clip;
		// Tempo comes from the difficulty: the default Level 5 gives 60 + 5 * 3 = 75 beats per
		// minute.
		data.BeatsPerMinute = 60.0f + DifficultyLevel.Level*3.0f;
		data.AudioStartBeatOffset = 0.0f;
		analyzer.StartAnalysis (clip,data);
		// Pops the Loading notice off the window stack before the in-game window is pushed.
		WindowManager.Instance.ShowLastWindow();
		
		WindowManager.Instance.ShowWindow(WindowName.InGame);
		data.Name = yourNameSong;
		GameManager.Instance.guitarGameplay.StartPlaying( data,analyzer); 
		
	}

	
}
