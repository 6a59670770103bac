/*
 * Runs a paged level-selection screen with nine level buttons per page. Start loads questions from
 * an XML asset, reads the last played level, opens the page that holds it and may show the ad
 * popup. Paging shifts the button number labels by nine. getLevelStars then reads a saved XML
 * state file, created from a template on first use, to set each button's lock state, lock images
 * and star images.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class ScrollLevel : MonoBehaviour {
	
	GameObject levelPages;
	GameObject levelPage;
	GameObject previousLevels;
	GameObject nextLevels;
	
	public TextAsset SaveVikingAsset;
	
	public TextAsset GameAsset;
	public List<List<VikingQuestion> > questions;
	int questionCount;
	private string fileName = "viking_levelState";
	
	private int lastPlayedLevel = 1;
	private int tableIndex = 1;
	
	void Start()
	{
		// The aspect ratio is rounded to two decimals so the exact float comparisons can match.
		// For example, 4:3 gives 133.33, which rounds to 133 and becomes 1.33f.
		int num = Mathf.RoundToInt(Camera.allCameras[0].aspect * 100);
		float aspect = num / 100.0f;
		
		if (aspect == 1.33f)
		{
			GameObject.Find("AdsSlot").GetComponent<RectTransform>().anchoredPosition = new Vector2(-470, -55);
		}
		else if (aspect == 1.5f)
		{
			GameObject.Find("AdsSlot").GetComponent<RectTransform>().anchoredPosition = new Vector2(-490, -55);
		}
		
		levelPage = GameObject.Find("LevelPage");
		levelPages = GameObject.Find("LevelPages");
		previousLevels = GameObject.Find("PreviousLevels");
		nextLevels = GameObject.Find("NextLevels");
		
		initQuestions();
		
		lastPlayedLevel = PlayerPrefs.GetInt("LastPlayedLevel",1);
		
		StartCoroutine(callAds());
		
		// Each page holds nine levels: levels 1 to 9 are page 1, and level 10 gives 9/9+1 = 2.
		tableIndex = (lastPlayedLevel - 1) / 9 + 1;
		openLastTable(tableIndex);
		
	}
	void Update () {
	}
	
	
	IEnumerator callAds(){
		yield return new WaitForSeconds(0.5f);	
			// Fires for the first level of a page (1, 10, 19, and so on), after a half-second
			// delay.
			if (lastPlayedLevel%9 == 1){
				GameObject.Find("AdsPopup").GetComponent<OpenAds>().openPopup(0);
			}
	}
	
	public void openLastTable(int tableIndex)
	{
		if (tableIndex > 1)
		{
			// Only children with more than one child are renumbered as level buttons; on page 2
			// they become 10 to 18. Page 1 keeps its existing labels.
			int i = 1;
			foreach (Transform child in levelPages.transform.FindChild("LevelPage"))	
			{
				if (child.childCount > 1)
				{
					int val = (tableIndex - 1)*9 + i;
					child.FindChild("Number").GetComponent<Text>().text = val.ToString();
					i++;
				}
			}
		}
		// The page's first level, for example 10 on page 2, drives the lock and star refresh.
		getLevelStars((tableIndex - 1)* 9 +1);
	}
	
	public void previousLevelTable()
	{
		if (tableIndex > 1)  //Gidilecek bir sayfa var.
		{
			foreach (Transform child in levelPages.transform.FindChild("LevelPage"))	
			{
				if (child.childCount > 1)
				{
					// Each label shifts by nine from its current text, so every label must already
					// contain a number.
					var number = child.FindChild("Number").GetComponent<Text>().text;
					int val = System.Convert.ToInt32(number);
					child.FindChild("Number").GetComponent<Text>().text =  (val-9).ToString();
				}
			}
			tableIndex--;
		}
		getLevelStars((tableIndex - 1)* 9 +1);
	}
	
	public void nextLevelTable()
	{
		// Ten pages can be reached, the last showing levels 82 to 90. getLevelStars marks every
		// level past 45 as isLocked 0.
		if (tableIndex < 10)  // Gidilecek sayfa var.
		{
			foreach (Transform child in levelPages.transform.FindChild("LevelPage"))	
			{
				if (child.childCount > 1)
				{
					var number = child.FindChild("Number").GetComponent<Text>().text;
					int val = System.Convert.ToInt32(number);
					child.FindChild("Number").GetComponent<Text>().text = (val+9).ToString();
				}
			}
			tableIndex++;
			
		}
		getLevelStars((tableIndex - 1)* 9 +1);
	}
	
	private void CheckExistsXML()
	{
		if (!System.IO.File.Exists (getPath ())) {

			XmlDocument newLogDoc = new XmlDocument ();
			newLogDoc.LoadXml (SaveVikingAsset.text);
			StreamWriter sw = System.IO.File.CreateText (getPath ());
			newLogDoc.Save (sw);
			sw.Close ();

		}
	}
	
	void initQuestions()
	{
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(GameAsset.text);
		XmlNodeList childnodelist = xmldoc.GetElementsByTagName("question");
		questions = new List<List<VikingQuestion> >();
		// One list is created per question element, not per level. Any level attribute from 1 up
		// to the element count therefore fits, and a larger value throws.
		for (int i=0; i< childnodelist.Count; i++){
			questions.Add(new List<VikingQuestion>());
		}
		foreach (XmlNode node in childnodelist)
		{
			questions[int.Parse(node.Attributes["level"].Value)-1].Add(new VikingQuestion(int.Parse(node.Attributes["level"].Value),
			                                                                              int.Parse(node.Attributes["level"].Value),
			                                                                              node.InnerText));
		}
		questionCount = questions.Count;
	}
	
	public void getLevelStars(int startLevel)
	{
		CheckExistsXML ();
		
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.Load(getPath());
		XmlNodeList childnodelist = xmldoc.GetElementsByTagName("questions");
		int num = 1;
		// Walks nine zero-based indices; num maps them to the buttons Level_1 through Level_9.
		for (int i = startLevel-1; i < startLevel+8; i ++){
			
			// i is zero-based, so level i+1 is open when it is at most the last played level. With
			// lastPlayedLevel 10 on page 2, i=9 opens level 10 and i=10 locks level 11.
			if  ((i < 45) && (i < lastPlayedLevel )) // unlocked levels
			{
				XmlNode childNode = childnodelist.Item(0);		
				levelPage.transform.FindChild("Level_"+num).FindChild("Back").GetComponent<StartLevel>().isLocked = 2;
				levelPage.transform.FindChild("Level_"+num).FindChild("LockTrans").GetComponent<Image>().enabled = false;
				levelPage.transform.FindChild("Level_"+num).FindChild("Lock").GetComponent<Image>().enabled = false;
				for (int j=0; j<3; j++){
					// The second comma-separated field of the i-th saved entry is the star count.
					// With a count of 2, Star_1 and Star_2 show and Star_3 is hidden, while all
					// three star backgrounds show.
					if (j<System.Convert.ToInt32(childNode.ChildNodes[i].InnerText.Split(',')[1])){
					levelPage.transform.FindChild("Level_"+num).FindChild("Star_"+(j+1)).GetComponent<Image>().enabled = true ;
					levelPage.transform.FindChild("Level_"+num).FindChild("StarBack_"+(j+1)).GetComponent<Image>().enabled = true ;
					}
					else{
					levelPage.transform.FindChild("Level_"+num).FindChild("Star_"+(j+1)).GetComponent<Image>().enabled = false ;
					levelPage.transform.FindChild("Level_"+num).FindChild("StarBack_"+(j+1)).GetComponent<Image>().enabled = true ;
					}
				}
				num++;
			}
			else  { //locked levels
				// 0 marks levels beyond the first 45, and StartLevel responds to it with the ad
				// popup. 1 marks levels the player has not reached yet.
				if (i>=45)
					levelPage.transform.FindChild("Level_"+num).FindChild("Back").GetComponent<StartLevel>().isLocked = 0;
				else 
					levelPage.transform.FindChild("Level_"+num).FindChild("Back").GetComponent<StartLevel>().isLocked = 1;
				
				levelPage.transform.FindChild("Level_"+num).FindChild("LockTrans").GetComponent<Image>().enabled = true;
				levelPage.transform.FindChild("Level_"+num).FindChild("Lock").GetComponent<Image>().enabled = true;
				for (int j=0; j<3; j++){
					levelPage.transform.FindChild("Level_"+num).FindChild("Star_"+(j+1)).GetComponent<Image>().enabled = false ;
					levelPage.transform.FindChild("Level_"+num).FindChild("StarBack_"+(j+1)).GetComponent<Image>().enabled = false ;
				}
				num++;
			}
		}
	}
	
	private string getPath()
	{
		return Application.persistentDataPath + "/" + fileName + ".xml";
	}
}
