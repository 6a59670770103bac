/*
 * Keeps the player's latest round results in a singleton and appends them to an XML log.
 * addLogAll, or addLog for a score and accuracy text, fills the fields. writeToExistingDoc then
 * copies a template asset to disk if the log file is missing, adds one DATA element built from
 * those fields and increments a game counter in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;

public class MainScript : Singleton<MainScript>
{
	
	private string playerInfo;
	private string gameInfo;
	private List<string> unlockTimes;
	private string remainingTime;
	private List<string> feedback;
	public string accuracy = "0/0";
	public string bestPoint = String.Empty;
	public string currentGame = "Fruit";
	public string userName = String.Empty;
	public string userPhoto = String.Empty;
	
	public int playerAge = 20;
	public int playerEducation = 1;
	public int playCount = 1;
	
	public int point;
	public int money;
	public int trueCount;
	public int wrongCount;
	public DateTime date;
	public string gameType;
	public int level;
	public int totalPoint;
	public int gameCount;
	public int playerGender;
	
	public string vikingStarState; 
	
	void Start()
	{
		// Turns off multi-touch for the whole app, so only one touch is reported at a time.
		Input.multiTouchEnabled = false;
	}
	
	void Update()
	{
	}
	
	public void addLog(int pt, int trueCount, int wrongCount)
	{
		point = pt;
		// For example, 7 true and 3 wrong give "7 / 10". Unlike the default "0/0", this result
		// contains spaces.
		accuracy = trueCount.ToString() + " / " + (trueCount+wrongCount).ToString();
	}
	
	/// <summary>
	/// writeToExistingDoc reads these fields, so call this first. gameType must not be null when
	/// writeToExistingDoc runs.
	/// </summary>
	public void addLogAll(int Point, int TrueCount, int WrongCount, DateTime Date, string GameType, int Level)
	{
		point = Point;
		trueCount = TrueCount;
		wrongCount = WrongCount;
		date = Date;
		gameType = GameType;
		level = Level;
	}
	
	public void addVikingLog(int pt, int trueCount, int wrongCount, List<List<string>> vikingQuestions){
		
		addLog (pt, trueCount, wrongCount);
	}
	
	private void CheckExistsLog(string fileNamePath, TextAsset LogAsset){
		// A file is created from the template only when it does not exist, so an existing log is
		// not overwritten here.
		if (!System.IO.File.Exists(fileNamePath)) {
			//Load xml then save new file
			XmlDocument newLogDoc = new XmlDocument();
			newLogDoc.LoadXml(LogAsset.text);
			StreamWriter sw = System.IO.File.CreateText(fileNamePath);
			newLogDoc.Save(sw);
			sw.Close();       
		}	
	}
	
	public void writeToExistingDoc(string fileNamePath, TextAsset LogAsset) {
		
		CheckExistsLog (fileNamePath, LogAsset);
		
		XmlDocument doc = new XmlDocument ();
		doc.Load(fileNamePath);
				
		// The attribute names differ from the field names: trueCount is stored as trueOrStep and
		// wrongCount as wrongOrTime. The date is written in the current culture's
		// DateTime.ToString format.
		XmlNode dataNode = doc.CreateNode(XmlNodeType.Element, "DATA", null);	
		
		XmlAttribute attPoint 		= doc.CreateAttribute("point");
		XmlAttribute attTrueOrStep 	= doc.CreateAttribute("trueOrStep");
		XmlAttribute attWrngOrTime 	= doc.CreateAttribute("wrongOrTime");
		XmlAttribute attDate 		= doc.CreateAttribute("date");
		XmlAttribute attGametype 	= doc.CreateAttribute("gameType");
		XmlAttribute attLevel	  	= doc.CreateAttribute("level");
		
		attPoint.Value = point.ToString();
		attTrueOrStep.Value = trueCount.ToString();
		attWrngOrTime.Value = wrongCount.ToString();
		attDate.Value = date.ToString();
		attGametype.Value = gameType.ToString();
		attLevel.Value = level.ToString();
		
		dataNode.Attributes.Append(attPoint);
		dataNode.Attributes.Append(attTrueOrStep);
		dataNode.Attributes.Append(attWrngOrTime);
		dataNode.Attributes.Append(attDate);
		dataNode.Attributes.Append(attGametype);
		dataNode.Attributes.Append(attLevel);
		
		doc.DocumentElement.AppendChild(dataNode);		
		// The whole document is written back each time, so the file grows by one DATA element per
		// call.
		StreamWriter sw = System.IO.File.CreateText(fileNamePath);
		doc.Save(sw);
		sw.Close();
		
		// Log Count
		int number = PlayerPrefs.GetInt("GameCount") + 1;
		PlayerPrefs.SetInt("GameCount", number);
		
	}
}
