/*
 * In-play overlay that shows score, multiplier and cooldown text. Its pause button pauses the
 * player and opens the pause popup, and showing it hides the banner ad.
 */
using UnityEngine;

public class InGameWindow : BaseWindow {

	public static InGameWindow Instance;
	public UILabel coolDown;
	public UILabel mutiplier;
	public UILabel score;
	public UIButton pauseButton;

	public string Score	{
		set {		score.text = value; }
	}
	public string Mutiplier	{
		set {		mutiplier.text = value; }
	}
	/// <summary>
	/// Backing value for CoolDown, kept so the last text set can be read back.
	/// </summary>
	private string cd;
	public string CoolDown	{
		get	 { return cd; }
		set {	cd = value;
			coolDown.text = cd; }
	}
	void Awake()
	{
		Instance = this;
	}
	void Start () {
		UIEventListener.Get(pauseButton.gameObject).onClick += PauseClick;
	}
	void PauseClick(GameObject go)
	{
		GameManager.Instance.player.Pause();
		WindowManager.Instance.ShowPopup(WindowName.Pause);
	}
	public override void OnShow ()
	{
		AdsAdmob.HideBanner();
	}
}
