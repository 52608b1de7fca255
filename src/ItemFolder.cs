/*
 * Folder entry in a list; a click on its button forwards parentIndex to the song window's
 * SelectFolder.
 */
using UnityEngine;

public class ItemFolder : MonoBehaviour {

	public UIButton button;
	public UIDragCamera drag;
	public UILabel labelName;
	public string Name
	{
		get { return labelName.text; }
		set { labelName.text = value; }
	}
	/// <summary>
	/// Filled in Start, so clicks before Start do nothing.
	/// </summary>
	private UIEventListener.FloatDelegate OnButtonClick;
	public string Url{get;set;}
	public int parentIndex;
	void Start () {
		OnButtonClick += SelectSongWindow.Instance.SelectFolder;
		UIEventListener.Get(button.gameObject).onClick += ButtonClick;
	}
	
	void Update () 
	{

	}

	void ButtonClick (GameObject go)
	{
		if (OnButtonClick != null) 
			OnButtonClick(go, parentIndex);
	}
}
