/*
 * Notice popup with write-only Title and Fail setters. Fail shows or hides the OK button, which
 * returns to the previous window.
 */
using UnityEngine;

public class NoticeWindow : BaseWindow {
	public static NoticeWindow Instance;
	public UILabel title;
	public UIButton OkButton;
	
	public bool Fail{
		set{
			OkButton.gameObject.SetActive(value);
		}
	}
	public string Title{
		set{
			title.text = value;
		}
	}
	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}
	void Start () {
		UIEventListener.Get(OkButton.gameObject).onClick += OkClick;
	}
	
	void OkClick(GameObject go)
	{
		WindowManager.Instance.ShowLastWindow();
	}
}
