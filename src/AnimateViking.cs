/*
 * Steps a UISprite through frames "dusme0001" to "dusme0008", one every half second, using a
 * coroutine that calls Animate again after each frame; when finished is set, the last frame shows
 * at once.
 */
using UnityEngine;
using System.Collections;

public class AnimateViking : MonoBehaviour {
	
	public bool finished;
	
	int i;
	
	void Start () {
		Animate();
		// Delay waits half a second before it first reads i, so this assignment still happens
		// before i is used.
		i = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	void Animate()
	{
		if (!finished)
		{
			StartCoroutine(Delay());
		}
		else
		{
			gameObject.GetComponent<UISprite>().spriteName = "dusme0008";
		}
	}
	
	IEnumerator Delay()
	{
		yield return new WaitForSeconds(0.5f);
		if (i < 9)
		{
			gameObject.GetComponent<UISprite>().spriteName = "dusme000"+i;
		}
		else
		{
			this.enabled = false;
		}
		i++;
		Animate();
	}
}
