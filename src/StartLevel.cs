/*
 * Handles a tap on a level button based on isLocked, which getLevelStars sets. 0 opens the ad
 * popup, 1 shows a localized message saying earlier levels need stars, and any other value starts
 * the level. It also closes the two popups that it looks up in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using TapjoyUnity;


public class StartLevel : MonoBehaviour {
	
	public int isLocked;
	GameObject lockPopup;
	GameObject playPrevious;
	
	void Start()
	{
		lockPopup = GameObject.Find("AdsPopup");
		playPrevious = GameObject.Find("PlayPreviousPopup");
	}
	
	void Update () {
	
	}
	
	public void start()
	{
		if (isLocked == 0) // Locked
		{
			GameObject.Find("AdsPopup").GetComponent<OpenAds>().openPopup(0);
		}
		else if (isLocked == 1) // Previous levels arent played
		{
			if (Application.systemLanguage.ToString().Equals("Turkish")){
				playPrevious.transform.FindChild("Message").GetComponent<Text>().text = "Bu bölümü oynayabilmeniz için önceki bölümlerden en az 1 yıldız almanız gerekli";
			}
			else{
				playPrevious.transform.FindChild("Message").GetComponent<Text>().text = "You can play this level when you get at least 1 star from all previous levels";
			}
			
			playPrevious.GetComponent<Animator>().Play("PlayPrevious");
			playPrevious.GetComponent<Animator>().enabled = true;
		}
		else
		{
			GameObject.Find("Background").GetComponent<BannerAds>().destroyBanner();
			
			VikingManager.nextQuestionTime = 0.1f;
			
			// The level number is read from the sibling Number label, so it follows the page
			// renumbering. VikingManager's static fields keep their values across the scene load
			// below.
			VikingManager.levelIndex = System.Convert.ToInt32(transform.parent.FindChild("Number").GetComponent<Text>().text);
			Tapjoy.TrackEvent("Levels", "Level Index", VikingManager.levelIndex.ToString(), null, 0L);
			
			Application.LoadLevel("InGame");
			
			
		}
	}
	
	public void closeLockPopup()
	{
		lockPopup.GetComponent<Animator>().Play("CloseDownloadPopup");
		lockPopup.GetComponent<Animator>().enabled = true;
	}
	
	public void closePlayPreviousPopup()
	{
		playPrevious.GetComponent<Animator>().Play("ClosePlayPrevious");
		playPrevious.GetComponent<Animator>().enabled = true;
	}
}
