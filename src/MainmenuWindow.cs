/*
 * Main menu window. On a new session it hides the play button behind a loading sprite for five
 * seconds while an interstitial ad is requested and profiles load. The play button then either
 * shows the ad once or loads the game scene.
 */
using UnityEngine;
using System.Collections;

public class MainmenuWindow : BaseWindow {
	public static MainmenuWindow Instance;
	public UIButton playButton;
	public UI2DSprite loading;
	public bool hasAd=false;
	
	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}
	void Start () {
		Debug.Log(hasAd);
		UIEventListener.Get(playButton.gameObject).onClick+=PlayClick;
		if (SaveManager.NewPlay) {
			ShowButton(false);
			StartCoroutine(WaitAd());
			AdsAdmob.RequestInterstitial(false);
			SaveManager.LoadProfile();
			SaveLibrary.LoadProfile();
		}
		else
			ShowButton(true);	
	}
	public void ShowButton(bool on)
	{
		loading.gameObject.SetActive(!on);
		playButton.gameObject.SetActive(on);
	}
	IEnumerator WaitAd()
	{
		yield return new WaitForSeconds(5f);
		ShowButton(true);
	}
	void PlayClick (GameObject go)
	{
		StopAllCoroutines();
		// When the ad is shown, NewPlay is cleared but no scene loads here. Because NewPlay is now
		// false, the next click takes the second branch.
		if (hasAd&&SaveManager.NewPlay) {
			SaveManager.NewPlay=false;
			AdsAdmob.ShowInterstitial();
		} 
		else if ((!hasAd)||(!SaveManager.NewPlay)) {
			SaveManager.NewPlay=false;
			Application.LoadLevel("GuitarUnity");
		}
		
	}
	
}
