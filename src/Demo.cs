/*
 * Runs a test screen for AdsAdmob. On start it requests an interstitial, waits waitTime seconds,
 * shows it and sets iShow. From then on, OnGUI also draws buttons to request, show and destroy
 * interstitials. The banner buttons are always drawn.
 */
using UnityEngine;
using System.Collections;

public class Demo : MonoBehaviour
{
	bool iShow;
	public float waitTime = 5;
	
	void Awake()
	{	
	}
	
	// Use this for initialization
	void Start ()
	{
		// The coroutine is started by its name as a string, so renaming LoadAd would silently stop
		// it from running without a compile error.
		StartCoroutine("LoadAd");
	}
	IEnumerator LoadAd()
	{
		AdsAdmob.RequestInterstitial(false);
		yield return new WaitForSeconds(waitTime);
		AdsAdmob.ShowInterstitial();
		iShow = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnGUI()
	{
		// Every control scales with the screen. Rows are 10% high and start 0.125 of the height
		// apart from 0.05, for example 0.175 and 0.30. Each is 80% wide with 10% side margins.
		GUI.skin.button.fontSize = (int)(0.05f * Screen.height);
		if (iShow)
		{
			GUI.Label(new Rect(0.1f * Screen.width, 0.05f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height), 
				  "Touch To Play...");
			if(GUI.Button(new Rect(0.1f * Screen.width, 0.175f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height), 
							" Request Interstitial "))
			{
				AdsAdmob.RequestInterstitial(false);
			}
			if(GUI.Button(new Rect(0.1f * Screen.width, 0.30f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height), 
							"Show Interstitial"))
			{
				AdsAdmob.ShowInterstitial();
			}
			if(GUI.Button(new Rect(0.1f * Screen.width, 0.425f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height), 
							"Destroy Interstitial"))
			{
				AdsAdmob.DestroyInterstitial();
			}
		}
		if(GUI.Button(new Rect(0.1f * Screen.width, 0.55f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height), 
							"Show Banner"))
		{
			AdsAdmob.RequestBannerAd();
		}
		if(GUI.Button(new Rect(0.1f * Screen.width, 0.675f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height), 
							"Destroy Banner"))
		{
			AdsAdmob.DestroyBanner();
		}
		
	}


}
