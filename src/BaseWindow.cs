/*
 * Base for UI windows: Show(true) activates the root object and then runs the OnShow hook.
 * Show(false) deactivates it and raises onHide with this GameObject.
 */
using UnityEngine;

public class BaseWindow : MonoBehaviour {

	public GameObject root;
	public UIEventListener.VoidDelegate onShow;
	public UIEventListener.VoidDelegate onHide;
	public UIEventListener.VoidDelegate onClickButton;
	public float delayTransition;
	public bool isLock;

	public bool IsShowing { get { return root.activeInHierarchy; } }

	public virtual void Show (bool isShow) {
		if(isShow) {
			root.SetActive (isShow);
			OnShow();
		} else {
			root.SetActive (isShow);
			if (onHide != null) 
				onHide(gameObject);
		}
	}

	/// <summary>
	/// Subclasses override this for per-window work on show, such as toggling ad banners.
	/// </summary>
	public virtual void OnShow(){}

}
