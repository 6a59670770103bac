/*
 * Plays the award animation on up to three star objects found by name, each one starting a little
 * after the one before it.
 */
using UnityEngine;
using System.Collections;

public class FinishPopupEndEvent : MonoBehaviour {

	public static int starCount = 1;
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void startStarAnimation()
	{
		GameObject star1 = GameObject.Find("Star_1");
		GameObject star2 = GameObject.Find("Star_2");
		GameObject star3 = GameObject.Find("Star_3");
		GameObject[] starArray = new GameObject[3];
		starArray[0] = star1;
		starArray[1] = star2;
		starArray[2] = star3;

		float sec = 0.1f;
		// starCount is static and must be 0 to 3. Each star starts 0.2 s after the previous one,
		// at 0.1, 0.3 and 0.5 s.
		for(int i = 0; i < starCount; i++){
			StartCoroutine(activateAnimation(sec,starArray[i]));
			sec = sec + 0.2f;
		}
		
	}

	private IEnumerator activateAnimation(float delayTime, GameObject star){
		yield return new WaitForSeconds(delayTime);
		star.GetComponent<Animator>().Play("StarAnimation");
		star.GetComponent<Animator>().enabled = true;
	}
}
