/*
 * A list entry in the song browser. Its Name decides whether it acts as a folder or a file, and
 * which SelectSongWindow handler it forwards clicks to. Its toggle marks it as the selection that
 * ModeSelect later calls back on.
 */
using UnityEngine;

public class ItemInFolder : MonoBehaviour {
	public UILabel labelName;
	public bool folder;
	public UIEventListener.FloatDelegate OnButtonClick;
	public UIToggle toggleButton;
	public int index;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public string Name{
		get{
			return labelName.text;
		}
		set{
			labelName.text = value;
			// A name with no dot splits into one part, so "Rock" becomes a folder. "song.mp3"
			// splits into two parts and becomes a file. Each assignment adds another handler to
			// OnButtonClick.
			if(value.Split('.').Length == 1)
			{
				folder = true;
				OnButtonClick += SelectSongWindow.Instance.SelectFolderInFolder;
			}else if(value.Split('.').Length > 1)
			{
				folder = false;
				OnButtonClick += SelectSongWindow.Instance.SelectFileInFolder;
			}
		}
	}
	public string Url{get;set;}
	public void ToggleClick()
	{
		// Only a toggle turning on records this item as the selection and shows the play control.
		if(toggleButton.value)
		{
			SelectSongWindow.Instance.playYourSong.gameObject.SetActive(true);
			SelectSongWindow.Instance.selectingYourSong = this;
		}
	}
	public void ButtonClick()
	{
		WindowManager.Instance.ShowPopup(WindowName.Mode);

	}
	
	public void EasyClick(GameObject go)
	{
		Debug.Log("EASY");
		// The three difficulty handlers differ only in the level they store before firing
		// OnButtonClick with this object and its index. With no subscribers, nothing further
		// happens.
		DifficultyLevel.Level = 4;
		if(OnButtonClick != null)
			OnButtonClick(gameObject,index);
	}
	
	public void NormalClick(GameObject go)
	{
		DifficultyLevel.Level = 7;
		if(OnButtonClick != null)
			OnButtonClick(gameObject,index);
	}
	
	public void HardClick(GameObject go)
	{	
		DifficultyLevel.Level = 10;
		if(OnButtonClick != null)
			OnButtonClick(gameObject,index);
	}
}
