/*
 * Requests a Google Mobile Ads banner in Start, sized from the screen's size in inches and placed
 * according to the loaded scene. The hide, show and destroy methods act on that banner. In any
 * scene other than "Dashboard" or "InGame", banner stays null.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class BannerAds : MonoBehaviour {

	// The banner ad.
	private BannerView banner;

	// Use this for initialization
	void Start () {
		requestBanner ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void requestBanner(){
		string id = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		
		// Screen size in inches. For example, a 2.5-inch-wide screen gives a Dashboard width of
		// about 198.
		float ekrandpiheight = Screen.height/Screen.dpi;
		float ekrandpiwidth = Screen.width/Screen.dpi;


		if (Application.loadedLevelName == "Dashboard") {
			AdSize scaleAdSize = new AdSize(Convert.ToInt32 (ekrandpiwidth * 79f), Convert.ToInt32 (ekrandpiheight * 21.9f));
			banner = new BannerView (id, scaleAdSize, AdPosition.Top);
		}
		
		if(Application.loadedLevelName == "InGame")
		{
			// Aspect is rounded to two decimals, so 4:3 (1.333…) becomes 1.33 and takes the
			// smaller size.
			int _width = Mathf.RoundToInt (Camera.allCameras [0].aspect * 100);
			float aspectRatio = (float)_width / 100;

			AdSize size = null;

			if (aspectRatio == 1.33f)
				size = new AdSize (Convert.ToInt32 (ekrandpiwidth * 47f), Convert.ToInt32 (ekrandpiheight * 17f));
			else
				size = new AdSize (Convert.ToInt32 (ekrandpiwidth * 58f), Convert.ToInt32 (ekrandpiheight * 19f));

			banner = new BannerView (id, size, AdPosition.TopLeft);
		}

		AdRequest request = new AdRequest.Builder().Build();

		banner.LoadAd(request);

	}

	public void destroyBanner(){
		banner.Destroy ();
	}

	public void hideBanner(){
		banner.Hide ();
	}

	public void showBanner(){
		banner.Show ();
	}


}
