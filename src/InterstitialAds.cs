using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class InterstitialAds : MonoBehaviour {

	UILabel info;

	// The interstitial ad.
	private InterstitialAd interstitial;

	bool isAdsActive;

	bool isAdFailed;

	// Use this for initialization
	void Start () {
		info = GameObject.Find ("Info").GetComponent<UILabel> ();

		// Ads are requested only when VikingManager allows them; otherwise interstitial stays
		// null.
		isAdsActive = GameObject.Find ("Main").GetComponent<VikingManager>().evaluateAds ();
		if (isAdsActive) {
			requestInterstitial ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void requestInterstitial(){
		// Initialize an InterstitialAd.
		string id = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

	  	interstitial = new InterstitialAd(id);

		// Create an empty ad request.
		// Request the Ad to be loaded.
		AdRequest request = new AdRequest.Builder().Build();

		interstitial.OnAdClosed += Interstitial_OnAdClosed;
		interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;

		interstitial.LoadAd(request);
	}



	/// <summary>
	/// Polls every frame until the ad loads, then shows it; the finish popup follows via
	/// OnAdClosed. Without ads, or once the ad has failed to load, it plays music and shows the
	/// popup at once.
	/// </summary>
	public IEnumerator showInterstitial(){

		if (isAdsActive) {
			bool isShowed = false;

			while (!isShowed && !isAdFailed) {
				if (interstitial.IsLoaded ()) {
					isShowed = true;
					interstitial.Show ();
				}

				yield return new WaitForEndOfFrame ();
			}
		}
		if (!isAdsActive || isAdFailed) {
			
			GameObject.Find("Background").GetComponent<AudioSource>().Play();
			GameObject.Find ("Main").GetComponent<VikingManager> ().showFinishPopup ();
		}

	}

	private void Interstitial_OnAdClosed(object sender, System.EventArgs e){
		GameObject.Find ("Main").GetComponent<VikingManager> ().showFinishPopup ();
	}

	private void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e){
		isAdFailed = true;
	}


	public void destroyInterstitial(){
		if (isAdsActive) {
			interstitial.Destroy ();
		}
	}
}
