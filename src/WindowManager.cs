/*
 * Switches between screens by name and keeps a list of opened windows that works as a stack.
 * ShowWindow hides the top entry, or the start window when the list is empty, before it shows and
 * pushes the new window. ShowPopup pushes without hiding anything, so the window below stays
 * visible. ShowLastWindow pops one entry and shows the one beneath it, or the start window when
 * only one entry remains. Update makes Escape quit, pause or do nothing, depending on which window
 * is showing.
 */
using UnityEngine;
using System.Collections.Generic;

public enum WindowName{
	MainMenu,
	SelectSong,
	Mode,
	InGame,
	Pause,
	Finish,
	Notice
}

public class WindowManager : MonoBehaviour {

	public static WindowManager Instance;
	public List<WindowName> DialogStack = new List<WindowName>();
	public WindowName startWindow;

	public Material atlas;
	public static Texture2D textureAtlas;
	public string pathAtlas;

	void Awake () {
		Instance = this;
	}

	void Start () {
		Show(startWindow);
	}
	
	void OnDestroy () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{

			// While a notice popup is showing, Escape is ignored entirely.
			if (NoticeWindow.Instance != null && NoticeWindow.Instance.IsShowing)
				return;
			if (MainmenuWindow.Instance!=null)
			{
				if (MainmenuWindow.Instance.IsShowing)
				{
					Debug.Log ("AAAAA");
					Application.Quit();
				}
			}

			if (InGameWindow.Instance!=null)
			{
				if (InGameWindow.Instance.IsShowing)
				{
					// Pauses the player and overlays the pause popup only once; pressing Escape
					// again while paused does nothing here.
					if (!PauseWindow.Instance.IsShowing)
					{
						GameManager.Instance.player.Pause();
						Instance.ShowPopup(WindowName.Pause);
					}
				}
			}
			// Escape on the song selection screen also quits.
			if (SelectSongWindow.Instance!= null)
			{
				if (SelectSongWindow.Instance.IsShowing)
				{
					Application.Quit();
				}
			}

		}
	}
	
	public void Show(WindowName window){
		switch(window)
		{
		case WindowName.MainMenu:
			MainmenuWindow.Instance.Show(true);
			break;
		case WindowName.SelectSong:
			SelectSongWindow.Instance.Show(true);
			break;
		case WindowName.Pause:
			PauseWindow.Instance.Show(true);
			break;
		case WindowName.InGame:
			InGameWindow.Instance.Show(true);
			break;
		case WindowName.Finish:
			FinishWindow.Instance.Show(true);
			break;
		case WindowName.Notice:
			NoticeWindow.Instance.Show(true);
			break;
		case WindowName.Mode:
			ModeSelect.Instance.Show(true);
			break;
			
		}
	}
	
	public void Hide(WindowName window){
		switch(window)
		{
		case WindowName.MainMenu:
			MainmenuWindow.Instance.Show(false);
			break;
		case WindowName.SelectSong:
			SelectSongWindow.Instance.Show(false);
			break;
		case WindowName.Pause:
			PauseWindow.Instance.Show(false);
			break;
		case WindowName.InGame:
			InGameWindow.Instance.Show(false);
			break;
		case WindowName.Finish:
			FinishWindow.Instance.Show(false);
			break;
		case WindowName.Notice:
			NoticeWindow.Instance.Show(false);
			break;
		case WindowName.Mode:
			ModeSelect.Instance.Show(false);
			break;
			
		}
		
	}
	
	public void ShowWindow(WindowName window){
		
		// E.g. with [SelectSong], ShowWindow(InGame) hides SelectSong and leaves [SelectSong,
		// InGame].
		if (DialogStack.Count >0)
			Hide(DialogStack[DialogStack.Count-1]);
		else
            Hide(startWindow);
		Show(window);
		DialogStack.Add(window);
		Debug.Log(DialogStack.Count);
		
	}
	
	public void ShowPopup(WindowName window){
		Show(window);
		DialogStack.Add(window);
		Debug.Log(DialogStack.Count);
		
	}
	
	
	/// <summary>
	/// E.g. [SelectSong, Notice] hides Notice, shows SelectSong again and leaves [SelectSong]. With
	/// an empty stack, nothing happens.
	/// </summary>
	public void ShowLastWindow(){
		if (DialogStack.Count>1)
		{
			WindowName currentWindow = DialogStack[DialogStack.Count-1];
			WindowName nextWindow = DialogStack[DialogStack.Count-2];
			Hide (currentWindow);
			Show(nextWindow);
			DialogStack.RemoveAt(DialogStack.Count-1);
			Debug.Log(DialogStack.Count);
		}else
			if (DialogStack.Count==1)
		{
			WindowName currentWindow = DialogStack[DialogStack.Count-1];
			Hide (currentWindow);
			DialogStack.Clear();
			Show(startWindow);
			Debug.Log(DialogStack.Count);
		}
	}

	/// <summary>
	/// Only empties the list; no window is hidden or shown.
	/// </summary>
	public void ClearStack(){
		DialogStack.Clear ();
	}



}
