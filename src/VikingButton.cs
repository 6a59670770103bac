/*
 * Handles the game's buttons by their type string: restart, restart from the finish popup, skip,
 * back to the level menu, and next level. Clicks are ignored while VikingManager.nextQuestionTime
 * is not negative.
 */
using UnityEngine;
using System.Collections.Generic;

public class VikingButton : MonoBehaviour {
	
	public string type;
	
	//gamedata
	private static Dictionary<string, int> gd;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick()
	{
		if(VikingManager.nextQuestionTime < 0)
		{
			switch (type) {
			case "restart":
				GameObject.Find("Main").GetComponent<VikingManager>().restart(1);
				break;
			case "restartPopup":
				GameObject finishPopup= GameObject.Find("FinishPopup");
				finishPopup.GetComponent<Animator>().Play ("CloseFinishPopup");
				finishPopup.GetComponent<Animator>().enabled = true;
				GameObject.Find("TransparentBack").transform.localScale = new Vector3(0,0,0);
				GameObject.Find("Main").GetComponent<VikingManager>().restart(1);
				break;
			case "skip":
				GameObject.Find("Main").GetComponent<VikingManager>().skip();
				break;
			case "MenuButton":
				GameObject.Find("Panel2").transform.localScale = new Vector3(0f,0f,0f);
				GameObject.Find("Panel1").transform.localScale = new Vector3(1f,1f,1f);
				animate();
				break;
			case "nextLevelButton":
				// Levels 17, 33, ..., 113 have the form 16k + 1, which is the first number on each
				// page after the first when pages hold 16 levels, so the page index moves on with
				// them. For level 33 the index goes from 1 to 2.
				if(GameObject.Find("Main").GetComponent<VikingManager>().currentLevel == 17 
				   || GameObject.Find("Main").GetComponent<VikingManager>().currentLevel == 33
				   || GameObject.Find("Main").GetComponent<VikingManager>().currentLevel == 49
				   || GameObject.Find("Main").GetComponent<VikingManager>().currentLevel == 65
				   || GameObject.Find("Main").GetComponent<VikingManager>().currentLevel == 81
				   || GameObject.Find("Main").GetComponent<VikingManager>().currentLevel == 97
		           || GameObject.Find("Main").GetComponent<VikingManager>().currentLevel == 113)
				{
					GameObject.Find("Main").GetComponent<VikingManager>().levelPage++;
				}
				
				GameObject.Find("Panel2").transform.localScale = new Vector3(0f,0f,0f);
				GameObject.Find("Main").GetComponent<VikingManager>().pickedQuestion = GameObject.Find("Main").GetComponent<VikingManager>().GetQuestion();
				GameObject.Find("Main").GetComponent<VikingManager>().restart(0);
				break;
			default:
				break;
			}
		}
	}

	public void animate()
	{
		// Reset returns the tween to its start before it plays forward, so the level panel slides
		// in again on each menu click; this button is set as its event receiver.
		TweenPosition tweenPosition = GameObject.Find("Panel1").transform.FindChild("LevelPanel").GetComponent<TweenPosition>();
		tweenPosition.Reset();
		tweenPosition.Play(true);
		tweenPosition.eventReceiver = this.gameObject;
	}
}
