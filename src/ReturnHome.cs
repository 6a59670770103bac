using UnityEngine;

public class ReturnHome : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// Removes the banner before the scene changes to the home screen.
		GameObject.Find("Manager").GetComponent<BannerAds>().destroyBanner();
		Application.LoadLevel("Dashboard");
	}
}
