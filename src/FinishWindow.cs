/*
 * Results screen shown when a song ends: it writes song name, scores and per-grade hit counts into
 * labels and shows a banner ad. Its menu button leaves for song selection.
 */
using UnityEngine;

public class FinishWindow : BaseWindow {

	/// <summary>
	/// Set in Awake so other code can reach the window without a lookup; the last instance to wake
	/// wins.
	/// </summary>
	public static FinishWindow Instance;
	public UILabel nameSong;
	public UILabel score;
	public UILabel bestScore;
	public UILabel numPefect;
	public UILabel numMiss;
	public UILabel numGreat;
	public UILabel numGood;
	public UILabel numBad;
	public UIButton menuButton;

	/// <summary>
	/// Each of these write-only properties pushes the given text straight into its label; nothing
	/// is stored.
	/// </summary>
	public string NameSong {
		set {	nameSong.text = value; }
	}
	public string Score {
		set {	score.text = value; }
	}
	public string BestScore {
		set {	bestScore.text = value; }
	}
	public string NumPerfect {
		set {	numPefect.text = value; }
	}
	public string NumMiss {
		set {	numMiss.text = value; }
	}
	public string NumGreat {
		set { numGreat.text = value; }
	}
	public string NumGood {
		set { numGood.text = value;	}
	}
	public string NumBad {
		set { numBad.text = value; }
	}
	
	void Awake ()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		UIEventListener.Get(menuButton.gameObject).onClick += MenuClick;
	}

	/// <summary>
	/// Counts one more toward the song list's ad display counter and stops guitar gameplay. It then
	/// opens song selection and empties the dialog stack.
	/// </summary>
	void MenuClick(GameObject go)
	{
		SelectSongWindow.Instance.numShowAds++;
		GameManager.Instance.guitarGameplay.StopPlaying();
		WindowManager.Instance.ShowWindow(WindowName.SelectSong);
		WindowManager.Instance.DialogStack.Clear();
	}

	public override void OnShow ()
	{
		AdsAdmob.ShowBanner();
	}
}
