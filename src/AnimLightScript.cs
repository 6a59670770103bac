/*
 * Blinks this object's UISprite according to lightName and cycles a loading label through four
 * localization keys, both driven by one timer. Start must find "AnimLoading" before Update runs,
 * since Update uses it every frame.
 */
using UnityEngine;
using System;

public class AnimLightScript : MonoBehaviour {

	public string lightName;

	float time;

	GameObject loadingLabel;

	// Use this for initialization
	void Start () {
		loadingLabel = GameObject.Find("AnimLoading");
	}
	
	// Update is called once per frame
	void Update () {
		// Convert.ToInt64 rounds time % 2 to the nearest integer. The result is 0 up to 0.5, 1 up
		// to 1.5, and 2 above that. At 2 no branch below matches, so the sprite keeps its last
		// state.
		time += 1*Time.deltaTime;

		// RedLight and PrinterLight show in phase 0 and hide in phase 1, and GreenLight does the
		// reverse.
		if(lightName.Equals("RedLight") && Convert.ToInt64(time % 2) == 1)
		{
			gameObject.GetComponent<UISprite>().enabled = false;
		}
		else if(lightName.Equals("RedLight") && Convert.ToInt64(time % 2) == 0)
		{
			gameObject.GetComponent<UISprite>().enabled = true;
		}

		if(lightName == "GreenLight" && Convert.ToInt64(time % 2) == 0)
		{
			gameObject.GetComponent<UISprite>().enabled = false;
		}
		else if(lightName == "GreenLight" && Convert.ToInt64(time % 2) == 1)
		{
			gameObject.GetComponent<UISprite>().enabled = true;
		}


		if(lightName.Equals("PrinterLight") && Convert.ToInt64(time % 2) == 1)
		{
			gameObject.GetComponent<UISprite>().enabled = false;
		}
		else if(lightName.Equals("PrinterLight") && Convert.ToInt64(time % 2) == 0)
		{
			gameObject.GetComponent<UISprite>().enabled = true;
		}

		// The cast truncates. For example, time 6.3 gives 6 % 4 = 2, the two-point key.
		int tempTime = (int)time % 4;

		switch(tempTime)
		{
		case 0: loadingLabel.GetComponent<UILocalize> ().key = "LoadingWithoutPoint";break;
		case 1: loadingLabel.GetComponent<UILocalize> ().key = "LoadingWithSinglePoint";break;
		case 2: loadingLabel.GetComponent<UILocalize> ().key = "LoadingWithDoublePoint";break;
		case 3: loadingLabel.GetComponent<UILocalize> ().key = "LoadingWithTriplePoint";break;

		}

		// The key is re-applied to the label every frame.
		loadingLabel.GetComponent<UILocalize> ().Localize ();
	}
}
