/*
 * Pause popup. Resume restores the previous window and restarts the player, Menu stops gameplay
 * and returns to song selection, and showing the popup displays a banner ad.
 */
using UnityEngine;

public class PauseWindow : BaseWindow {
	public static PauseWindow Instance;
	public UIButton resumeButton;
	public UIButton menuButton;
	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		UIEventListener.Get(resumeButton.gameObject).onClick += ResumeClick;
		UIEventListener.Get(menuButton.gameObject).onClick += MenuClick;
		
	}

	
	void ResumeClick(GameObject go)
	{
		WindowManager.Instance.ShowLastWindow();
		GameManager.Instance.player.Play();
	}
	
	void MenuClick(GameObject go)
	{
		SelectSongWindow.Instance.numShowAds++;
		InGameWindow.Instance.Score = "0";
		GameManager.Instance.guitarGameplay.StopPlaying();
		WindowManager.Instance.Hide(WindowName.InGame);
		WindowManager.Instance.ShowWindow(WindowName.SelectSong);
		// DialogStack is emptied after the switch to song selection, and numShowAds rises by one
		// on every exit to the menu.
		WindowManager.Instance.DialogStack.Clear();
	}
	public override void OnShow ()
	{
		AdsAdmob.ShowBanner();
	}
}
