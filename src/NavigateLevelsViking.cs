/*
 * Moves the level-select panel one page left or right, as set by action, within the page count
 * held by VikingManager. It then relabels the sixteen level buttons for the new page and reloads
 * game data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NavigateLevelsViking : MonoBehaviour {

	public string action;
	
	//gamedata
	private static Dictionary<string, int> gd;
	
	private int levelPageCount;
	
	private int levelPage;
	
	private bool left;
	
	private bool right;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		levelPageCount = GameObject.Find ("Main").GetComponent<VikingManager>().levelPageCount;
		
		levelPage = GameObject.Find ("Main").GetComponent<VikingManager>().levelPage;
		
		switch (action) {
		case "right":
			right = true;
			if(levelPage + 1 < levelPageCount)
			{
				GameObject.Find ("Main").GetComponent<VikingManager>().levelPage++;
				SetLevelPanel ();
			}
			break;
		case "left":
			left = true;
			if(levelPage > 0)
			{
				GameObject.Find ("Main").GetComponent<VikingManager>().levelPage--;
				SetLevelPanel ();
			}
			break;
		default:
			break;
		}	
	}
	
	
	
	
	private void SetLevelPanel()
	{
		levelPage = GameObject.Find ("Main").GetComponent<VikingManager>().levelPage;
		// Each page shows 16 buttons numbered i + 16 * page, and both the right and the left
		// branch compute that same number. A button whose number exceeds the question count is
		// hidden by scaling it to zero. Example: with 40 questions on page 2, button 8 shows 40,
		// and button 9 would show 41 and is hidden.
		for(int i = 1; i < 17; i++)
		{
			Transform temp = GameObject.Find ("LevelButton" + i).transform;
			foreach( Transform o in temp )
			{		
				if(o.transform.name == "LevelLabel")
				{
					if(right && ((i+(16*levelPage)) < GameObject.Find ("Main").GetComponent<VikingManager>().questions.Count+1))
					{
						
						o.GetComponent<UILabel>().text = (i+(16*levelPage)).ToString();
						o.parent.localScale = new Vector3(1,1,1);
					}
					if(left && ((16*(levelPage+1))-16 + i)
					   < GameObject.Find ("Main").GetComponent<VikingManager>().questions.Count+1)
					{
						o.GetComponent<UILabel>().text = ((16*(levelPage+1))-16 + i).ToString();
						o.parent.localScale = new Vector3(1,1,1);
					}
					if(right && i+(16*levelPage) >= GameObject.Find ("Main").GetComponent<VikingManager>().questions.Count+1)
					{
						o.parent.localScale = new Vector3(0,0,0);
					}
					if(left && ((16*(levelPage+1))-16 + i) >= GameObject.Find ("Main").GetComponent<VikingManager>().questions.Count+1)
					{
						o.parent.localScale = new Vector3(0,0,0);
					}
				}
			}				
			
		}
		
		try
		{
			//load game data
			GameObject.Find ("Main").GetComponent<VikingManager>().Load();
			
		}catch (Exception)
		{
			Debug.LogError ("Error : loadError");
		}
		
		// The flags are set by OnClick for this call only, so they are cleared before the next
		// click.
		right = false;
		left = false;

	}
}
