/*
 * Prepares and runs an ad popup that promotes another game. Start finds the popup and its image
 * slot, points the download button at a store page and picks a random ad picture. It also fills
 * the popup texts in Turkish or English, based on the system language. openPopup and closePopup
 * play the popup's animations and sounds, and hide or show the banner on the Background object.
 */
using UnityEngine;
using UnityEngine.UI;
using TapjoyUnity;

public class OpenAds : MonoBehaviour {
	
	private int adIndex = 1;
	private int kidsAdIndex = 9;
	
	GameObject adsPopup;
	GameObject adSlot;
	Sprite ad; 
	
	void Start () {
		adsPopup = GameObject.Find("AdsPopup");
		adSlot = GameObject.Find("AdsSlot");
		
		adsPopup.transform.FindChild("Download").GetComponent<DownloadButton>().setUrl("market://details?id=com.example.sinaptik.us");
		
		if (Application.systemLanguage.ToString().Equals("Turkish")){
			// Random.Range with integer arguments excludes the upper bound, so this returns 1, 2
			// or 3.
			adIndex = Random.Range(1, 4);	
			
			Text dwBtn =  adsPopup.transform.FindChild("Download").FindChild("Text").GetComponent<Text>();
			Text content = adsPopup.transform.FindChild("Content").GetComponent<Text>();
			Text fb = adsPopup.transform.FindChild("FBText").GetComponent<Text>();
			Text game = adsPopup.transform.FindChild("GameText").GetComponent<Text>();
			Text noAd = adsPopup.transform.FindChild("NoAdText").GetComponent<Text>();
			
			content.text = "Sinaptik kişisel performanslar üzerine yoğunlaşan beyin geliştirme oyunudur.\n\nKavrama yetisini geliştirmek için geliştirilmiş yenilikçi bir tasarıma sahiptir.Beyninizi 5 farklı alanda geliştiren oyun setleri içerir.Bu oyun setleri, zihinsel yeteneklerinizi HAFIZA, DİKKAT, HIZ, ESNEKLİK ve PROBLEM ÇÖZME alanlarınde geliştirir.";
			
			dwBtn.text = "İNDİR";
			
			fb.text =  "ile bağlanarak arkadaşlarının puanlarını görebilirsin";
			
			game.text =  "10 Tane Farklı Oyun";
			
			noAd.text =  "Reklam Yoktur!";
		}
		else{
			// Starting at 3 forces the loop to run at least once. It redraws from 1 to 4 until the
			// result is not 3, so English users see ad 1, 2 or 4.
			adIndex = 3;
			while (adIndex == 3)
			{
				adIndex = Random.Range(1, 5);
			}
			Text dwBtn =  adsPopup.transform.FindChild("Download").FindChild("Text").GetComponent<Text>();
			Text content = adsPopup.transform.FindChild("Content").GetComponent<Text>();
			Text fb = adsPopup.transform.FindChild("FBText").GetComponent<Text>();
			Text game = adsPopup.transform.FindChild("GameText").GetComponent<Text>();
			Text noAd = adsPopup.transform.FindChild("NoAdText").GetComponent<Text>();
			
			
			
			content.text =  "Sinaptik is brain-training game focusing on personal performance.\n\nIt is designed with innovative structure for improving cognitive competences of users. It is consisted of game sets, which help train your brain in 5 different scopes. This training game sets improve your mental skills based upon MEMORY, ATTENTION, SPEED, FLEXIBILITY and PROBLEM SOLVING.";
			
			dwBtn.text = "DOWNLOAD";
			
			fb.text =  "Connect with FB.\nSee your friends points";
			
			game.text =  "10 Different Games";
			
			noAd.text =  "No Ads!";
		}
		
		// Loads the sprite named "Ads" plus the index from a Resources folder; for example, index
		// 2 loads "Ads2".
		ad = Resources.Load("Ads" + adIndex, typeof(Sprite)) as Sprite;
		adSlot.GetComponent<Image>().sprite = ad;
	}
	void Update () {
	}
	
	public void openPopup(int type){
		// Only a click on the ad itself (type 1) is tracked. StartLevel and ScrollLevel both pass
		// 0.
		if (type == 1) //Click from ad
		{
			Tapjoy.TrackEvent("Open Ad", 0L);	
		}
		
		GameObject.Find("Background").GetComponent<BannerAds>().hideBanner();
		
		adsPopup.GetComponent<AudioSource>().Play();
		adsPopup.GetComponent<Animator>().Play("OpenAds");
		adsPopup.GetComponent<Animator>().enabled = true;
	}
	
	public void closePopup(){
		// Mirrors openPopup: the banner is shown again, and the Back child plays its sound instead
		// of the popup.
		GameObject.Find("Background").GetComponent<BannerAds>().showBanner();
		
		adsPopup.transform.FindChild("Back").GetComponent<AudioSource>().Play();
		adsPopup.GetComponent<Animator>().Play("CloseAds");
		adsPopup.GetComponent<Animator>().enabled = true;
	}
	
}
