/*
 * Difficulty popup. Each difficulty button returns to the previous window, then forwards the click
 * to SelectSongWindow.selectingYourSong, which sets the level and fires its handler. Back only
 * returns and shows the song list again.
 */
using UnityEngine;

public class ModeSelect : BaseWindow {
	public UIButton easyButton;
	public UIButton normalButton;
	public UIButton hardButton;
	public UIButton backButton;
	public static ModeSelect Instance;
	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		UIEventListener.Get(easyButton.gameObject).onClick += EasyClick;
		UIEventListener.Get(normalButton.gameObject).onClick += NormalClick;
		UIEventListener.Get(hardButton.gameObject).onClick += HardClick;
		UIEventListener.Get(backButton.gameObject).onClick += BackClick;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void EasyClick(GameObject go)
	{
		WindowManager.Instance.ShowLastWindow();
		// This needs ItemInFolder.ToggleClick to have stored selectingYourSong first. The previous
		// window is restored before the item's handler runs.
		SelectSongWindow.Instance.selectingYourSong.EasyClick(go);
	}
	
	void NormalClick(GameObject go)
	{
		WindowManager.Instance.ShowLastWindow();
		SelectSongWindow.Instance.selectingYourSong.NormalClick(go);
	}
	
	void HardClick(GameObject go)
	{	
		WindowManager.Instance.ShowLastWindow();
		SelectSongWindow.Instance.selectingYourSong.HardClick(go);
	}
	
	void BackClick(GameObject go)
	{
		WindowManager.Instance.ShowLastWindow();
		SelectSongWindow.Instance.ShowSelectSong(true);
	}
}
