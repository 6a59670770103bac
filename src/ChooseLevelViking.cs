using UnityEngine;

/// <summary>
/// A debug shortcut: pressing A jumps straight to level 5.
/// </summary>
public class ChooseLevelViking : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.A))
		{
			GameObject.Find("Main").GetComponent<VikingManager>().currentLevel = 5;
			GameObject.Find("Main").GetComponent<VikingManager>().pickedQuestion = GameObject.Find("Main").GetComponent<VikingManager>().GetQuestion();
			GameObject.Find("Main").GetComponent<VikingManager>().restart(0);
		}

	}

	void OnClick()
	{

	}
}
