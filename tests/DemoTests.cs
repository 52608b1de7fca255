/*
 * Runs the ad demo scene: the interstitial loaded at start is shown once its wait of about five
 * seconds passes, and each button click then sets the ad flags its label names.
 */
using UnityEngine;
using Xunit;

public class DemoTests : GameTest {

	[Fact]
	public void Demo_ShowsTheInterstitialAfterItsWait_AndEachButtonDoesWhatItSays() {
		Host.Start("Demo");
		Assert.True(AdsAdmob.interstitialLoaded);
		Assert.Equal(new[] { "Show Banner", "Destroy Banner" }, GUI.buttons);
		// Just past that wait, when the screen shows five buttons.
		Engine.Run(5.1f);
		Assert.True(AdsAdmob.interstitialShown);
		Assert.Equal(new[] { "Touch To Play..." }, GUI.labels);
		Assert.Equal(5, GUI.buttons.Count);
		Host.Click("Destroy Interstitial");
		Assert.False(AdsAdmob.interstitialLoaded || AdsAdmob.interstitialShown);
		Host.Click("Request Interstitial");
		Assert.True(AdsAdmob.interstitialLoaded);
		Host.Click("Show Interstitial");
		Assert.True(AdsAdmob.interstitialShown);
		Host.Click("Show Banner");
		Assert.True(AdsAdmob.bannerShown);
		Host.Click("Destroy Banner");
		Assert.False(AdsAdmob.bannerLoaded || AdsAdmob.bannerShown);
		Host.Click("Show Banner");
		Assert.True(AdsAdmob.bannerLoaded);
	}
}
