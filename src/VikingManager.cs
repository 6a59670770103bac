using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Drives one puzzle session: builds the 6x6 spot grid, parses level layouts from XML, spawns
/// vikings and boats, times the run, awards stars and points, and saves per-level star state to a
/// file under persistentDataPath.
/// </summary>
public class VikingManager : MonoBehaviour
{
	public string pickedQuestion = string.Empty;

	public const int LEFT = 1;

	public const int RIGHT = 2;

	public const int UP = 3;

	public const int DOWN = 4;

	public const int gridSize = 6;

	public GameObject[,] board;

	public TextAsset GameAsset;

	public TextAsset SaveVikingAsset;

	public TextAsset LogAsset;

	public List<List<VikingQuestion>> questions;

	private List<GameObject> objs;

	/// <summary>
	/// Any positive value starts a countdown in Update; when it drops below zero the current
	/// level's layout is loaded and the clock resets. Once it goes negative it is never reset here,
	/// so later frames only run the timer.
	/// </summary>
	public static float nextQuestionTime = 0.000000000001f;

	/// <summary>
	/// Level the scene opens on; static so it can be set before this scene loads. 1-based, and Save
	/// compares it with the LastPlayedLevel pref to unlock the next level.
	/// </summary>
	public static int levelIndex = 1;

	public int currentLevel;

	private int totalVikings;

	private VikingQuestion currentQuestion;

	public int currentMove;

	private float currentTime;

	private int lastTime = 180;

	private int currentPoint;

	private int correct;

	private int wrong;

	private bool ended;

	private int testLevelNo;

	private int testQuestionNo = -1;

	private List<List<string>> levelInfo;

	private GameObject check;

	public string levelFinishTime;

	public List<string> finishTimes;

	public bool scored;

	public int levelNumber;

	public int levelPage;

	public int levelPageCount = 1;

	private int count;

	private string textTime;

	public string fileName;

	public string fileNameLog;

	private int steps;

	public double timeCount;

	public string textTimeCount;

	public int pointMarket;

	private int starCount;

	private bool levelFinish;

	private int printGap;

	private void Start()
	{
		setCameraSize();
		initBoard();
		initQuestions();
		currentLevel = levelIndex;
		GameObject.Find("Level").GetComponent<UILabel>().text = currentLevel.ToString();
		levelInfo = new List<List<string>>();
		objs = new List<GameObject>();
		if (questions.Count > 0)
		{
			// Sixteen level buttons per page, rounded up, so 16 levels give 1 page and 17 give 2.
			levelPageCount = (questions.Count + 15) / 16;
		}
	}

	private void Update()
	{
		if (!ended)
		{
			if (nextQuestionTime > 0f)
			{
				nextQuestionTime -= Time.deltaTime;
				if (nextQuestionTime < 0f)
				{
					pickedQuestion = GetQuestion();
					restart(0);
					currentTime = 0f;
					currentMove = 0;
				}
			}
			else
			{
				currentTime += Time.deltaTime;
				// Minutes and whole seconds of the run; 75.4s gives 01:15.
				int num = (int)(currentTime / 60f);
				int num2 = (int)(currentTime % 60f);
				textTime = string.Format("{0:00}:{1:00}", num, num2);
				GameObject.Find("Time").GetComponent<UILabel>().text = textTime.ToString();
				// Runs every frame while the level is live, so seat detection and hover state
				// follow boat moves without any extra event.
				checkVikings();
			}
		}
	}

	private void initQuestions()
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(GameAsset.text);
		XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("question");
		questions = new List<List<VikingQuestion>>();
		// One bucket per question element, indexed by level minus one. A level attribute greater
		// than the number of questions throws out of range.
		for (int i = 0; i < elementsByTagName.Count; i++)
		{
			questions.Add(new List<VikingQuestion>());
		}
		levelPageCount = (questions.Count + 15) / 16;
		foreach (XmlNode item in elementsByTagName)
		{
			// Level fills both Id and Level; the first entry of each bucket is what GetQuestion
			// returns.
			questions[int.Parse(item.Attributes["level"].Value) - 1].Add(new VikingQuestion(int.Parse(item.Attributes["level"].Value), int.Parse(item.Attributes["level"].Value), item.InnerText));
		}
		count = questions.Count;
	}

	private void initBoard()
	{
		board = new GameObject[6, 6];
		for (int i = 0; i < 6; i++)
		{
			for (int j = 0; j < 6; j++)
			{
				GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load("Spot"));
				// Spots are 100 units apart starting at (-134, 300); x grows with column and y
				// falls with row, so row 0 is the top row.
				gameObject.GetComponent<VikingSpot>().createSpot(j, i, new Vector3(-134 + 100 * j, 300 - 100 * i, -1f));
				// The board is indexed [col, row], not [row, col].
				board[j, i] = gameObject;
			}
		}
	}

	public void setBoard()
	{
		// The layout is one token per cell, read row by row; index i maps to column i % 6 and row
		// i / 6. Two separators in a row produce an empty token, which shifts every later cell.
		char[] separator = new char[6] { ' ', ',', '.', ':', '\t', '\n' };
		string[] array = pickedQuestion.Split(separator);
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] == "1")
			{
				GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load("Viking"));
				gameObject.GetComponent<Viking>().Create(i % 6, i / 6, board);
				objs.Add(gameObject);
			}
			else
			{
				if (array[i] == "0")
				{
					continue;
				}
				char[] array2 = array[i].ToCharArray();
				// Boat token: second character is orientation 1-4 (LEFT..DOWN), third is capacity,
				// both ASCII digits; the first character is not read. "x23" gives orientation 2
				// and capacity 3.
				int orientation = array2[1] - 48;
				int capacity = array2[2] - 48;
				GameObject item = createBoat(orientation, capacity, i % 6, i / 6);
				objs.Add(item);
			}
		}
	}

	public GameObject createBoat(int orientation, int capacity, int col, int row)
	{
		GameObject gameObject;
		// Prefab name is orientation prefix plus capacity, e.g. BoatVU2; a capacity with no
		// matching prefab makes Instantiate fail.
		switch (orientation)
		{
		case 1:
			gameObject = (GameObject)Object.Instantiate(Resources.Load("BoatHL" + capacity));
			break;
		case 2:
			gameObject = (GameObject)Object.Instantiate(Resources.Load("BoatHR" + capacity));
			break;
		case 3:
			gameObject = (GameObject)Object.Instantiate(Resources.Load("BoatVU" + capacity));
			break;
		case 4:
			gameObject = (GameObject)Object.Instantiate(Resources.Load("BoatVD" + capacity));
			break;
		default:
			// Any orientation outside 1-4 leaves null, which throws on the GetComponent call
			// below.
			gameObject = null;
			break;
		}
		gameObject.GetComponent<Boat>().setBoat(orientation, capacity, col, row);
		return gameObject;
	}

	public void placeBoatToBoard(int x, int y, GameObject go, string type)
	{
		board[x, y].GetComponent<VikingSpot>().setType(type, go);
	}

	public void vikingPlaced(int col, int row, GameObject go, int boatCol, int boatRow)
	{
		board[col, row].GetComponent<VikingSpot>().resetSpot();
		placeToSpot(go, boatCol, boatRow);
		// totalVikings counts vikings placed on the grid; boarding the last one ends the level and
		// starts the ad and finish sequence.
		totalVikings--;
		if (totalVikings == 0)
		{
			ended = true;
			addToLog("1", null);
			StartCoroutine(activateFinish());
		}
	}

	private System.Collections.IEnumerator activateFinish()
	{
		// One-second pause so the boarding animation can play before the interstitial appears.
		yield return new WaitForSeconds(1f);
		StartCoroutine(GameObject.Find("Manager").GetComponent<InterstitialAds>().showInterstitial());
	}

	public bool evaluateAds()
	{
		// Each tier keeps its own counter in PlayerPrefs and it persists across sessions. Levels
		// 1-12 show an ad every 4th finish, 13-33 every 2nd, and later levels every time.
		int @int = PlayerPrefs.GetInt("FirstDegreeAds", 0);
		int int2 = PlayerPrefs.GetInt("SecondDegreeAds", 0);
		int int3 = PlayerPrefs.GetInt("ThirdDegreeAds", 0);
		if (levelIndex <= 12)
		{
			@int++;
			PlayerPrefs.SetInt("FirstDegreeAds", @int);
			if (@int % 4 == 0)
			{
				return true;
			}
			return false;
		}
		if (levelIndex <= 33)
		{
			int2++;
			PlayerPrefs.SetInt("SecondDegreeAds", int2);
			if (int2 % 2 == 0)
			{
				return true;
			}
			return false;
		}
		int3++;
		PlayerPrefs.SetInt("ThirdDegreeAds", int3);
		return true;
	}

	public void showFinishPopup()
	{
		GameObject.Find("TransparentBack").transform.localScale = new Vector3(1152f, 720f, 1f);
		GameObject.Find("Manager").GetComponent<InterstitialAds>().destroyInterstitial();
		findStarCount();
		int num = (int)(currentTime / 60f);
		int num2 = (int)(currentTime % 60f);
		GameObject.Find("FinishTime").GetComponent<UILabel>().text = $"{num:00}:{num2:00}";
		GameObject.Find("Move").GetComponent<UILabel>().text = currentMove.ToString();
		GameObject.Find("Point").GetComponent<UILabel>().text = currentPoint.ToString();
		// Turkish keeps the labels set in the scene; every other language gets the English labels.
		if (Application.systemLanguage.ToString().Equals("Turkish"))
		{
		}
		else
		{
			GameObject.Find("FinishTimeLabel").GetComponent<UILabel>().text = "TIME";
			GameObject.Find("MoveLabel").GetComponent<UILabel>().text = "MOVE";
			GameObject.Find("PointLabel").GetComponent<UILabel>().text = "POINT";
		}
		// Save runs after findStarCount because it writes the vikingStarState set there.
		Save();
		GameObject gameObject = GameObject.Find("FinishPopup");
		gameObject.GetComponent<Animator>().Play("FinishPopup");
		gameObject.GetComponent<Animator>().enabled = true;
	}

	private void CheckExistsXML()
	{
		// On first run, seeds the save file from the bundled SaveVikingAsset so that Load and Save
		// always find one child node per level.
		if (!File.Exists(getPath()))
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(SaveVikingAsset.text);
			StreamWriter textWriter = File.CreateText(getPath());
			xmlDocument.Save(textWriter);
			textWriter.Close();
		}
	}

	public void Save()
	{
		CheckExistsXML();
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.Load(getPath());
		XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("questions");
		foreach (XmlNode item in elementsByTagName)
		{
			// Child node N-1 holds level N's state, a string such as "1,2,1" whose middle number
			// is the star count.
			item.ChildNodes[currentLevel - 1].InnerText = MainScript.Instance.vikingStarState;
		}
		// Unlocks the next level only when the one just finished is the newest unlocked level;
		// replaying an older level leaves progress alone.
		if (levelIndex == PlayerPrefs.GetInt("LastPlayedLevel", 1))
		{
			PlayerPrefs.SetInt("LastPlayedLevel", PlayerPrefs.GetInt("LastPlayedLevel", 1) + 1);
		}
		StreamWriter textWriter = File.CreateText(getPath());
		xmlDocument.Save(textWriter);
		textWriter.Close();
	}

	public void Load()
	{
		CheckExistsXML();
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.Load(getPath());
		XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("questions");
		// Levels on this page run 1-based: page 0 covers 1-16 and page 1 covers 17-32. Button
		// names use the index within the page.
		for (int i = levelPage * 16 + 1; i <= (levelPage + 1) * 16; i++)
		{
			// Levels past count take the locked, empty-star branch further down.
			if (i <= count)
			{
				foreach (XmlNode item in elementsByTagName)
				{
					XmlNodeList childNodes = item.ChildNodes;
					if (childNodes[i - 1].InnerText == "1,1,1")
					{
						Transform transform = GameObject.Find("LevelButton" + (i - levelPage * 16)).transform;
						foreach (Transform item2 in transform)
						{
							if (item2.transform.name == "Stars")
							{
								foreach (Transform item3 in item2)
								{
									if (item3.gameObject.transform.name == "Star1")
									{
										item3.gameObject.GetComponent<UISprite>().spriteName = "Star_Icon";
										item3.localScale = new Vector3(0.10625f, 0.1f, 0.003125f);
									}
									else if (item3.gameObject.transform.name == "Star2" || item3.gameObject.transform.name == "Star3")
									{
										item3.gameObject.GetComponent<UISprite>().spriteName = "Empty_Star_Icon";
										item3.localScale = new Vector3(0.10625f, 0.1f, 0.003125f);
									}
								}
							}
							if (item2.transform.name == "LevelState")
							{
								item2.localScale = new Vector3(0f, 0f, 0f);
							}
							if (item2.transform.name == "LevelLabel")
							{
								item2.GetComponent<UILabel>().enabled = true;
							}
							if (item2.transform.name == "Bg")
							{
								item2.gameObject.GetComponent<UISprite>().spriteName = "Active";
							}
						}
					}
					else if (childNodes[i - 1].InnerText == "1,2,1")
					{
						Transform transform2 = GameObject.Find("LevelButton" + (i - levelPage * 16)).transform;
						foreach (Transform item4 in transform2)
						{
							if (item4.transform.name == "Stars")
							{
								foreach (Transform item5 in item4)
								{
									if (item5.gameObject.transform.name == "Star1" || item5.gameObject.transform.name == "Star2")
									{
										item5.gameObject.GetComponent<UISprite>().spriteName = "Star_Icon";
										item5.localScale = new Vector3(0.10625f, 0.1f, 0.003125f);
										pointMarket = 20;
									}
									else if (item5.gameObject.transform.name == "Star3")
									{
										item5.gameObject.GetComponent<UISprite>().spriteName = "Empty_Star_Icon";
										item5.localScale = new Vector3(0.10625f, 0.1f, 0.003125f);
									}
								}
							}
							if (item4.transform.name == "LevelState")
							{
								item4.localScale = new Vector3(0f, 0f, 0f);
							}
							if (item4.transform.name == "LevelLabel")
							{
								item4.GetComponent<UILabel>().enabled = true;
							}
							if (item4.transform.name == "Bg")
							{
								item4.gameObject.GetComponent<UISprite>().spriteName = "Active";
							}
						}
					}
					else if (childNodes[i - 1].InnerText == "1,3,1")
					{
						Transform transform3 = GameObject.Find("LevelButton" + (i - levelPage * 16)).transform;
						foreach (Transform item6 in transform3)
						{
							if (item6.transform.name == "Stars")
							{
								foreach (Transform item7 in item6)
								{
									item7.gameObject.GetComponent<UISprite>().spriteName = "Star_Icon";
									item7.localScale = new Vector3(0.10625f, 0.1f, 0.003125f);
								}
							}
							if (item6.transform.name == "LevelState")
							{
								item6.localScale = new Vector3(0f, 0f, 0f);
							}
							if (item6.transform.name == "LevelLabel")
							{
								item6.GetComponent<UILabel>().enabled = true;
							}
							if (item6.transform.name == "Bg")
							{
								item6.gameObject.GetComponent<UISprite>().spriteName = "Active";
							}
						}
					}
					else
					{
						Transform transform4 = GameObject.Find("LevelButton" + (i - levelPage * 16)).transform;
						foreach (Transform item8 in transform4)
						{
							if (item8.transform.name == "Stars")
							{
								foreach (Transform item9 in item8)
								{
									item9.gameObject.GetComponent<UISprite>().spriteName = "Empty_Star_Icon";
									item9.localScale = new Vector3(0f, 0f, 0f);
								}
							}
							if (item8.transform.name == "LevelState")
							{
								item8.localScale = new Vector3(0f, 0f, 0f);
							}
							if (item8.transform.name == "Bg")
							{
								item8.gameObject.GetComponent<UISprite>().spriteName = "Unactive";
							}
						}
					}
				}
				continue;
			}
			Transform transform5 = GameObject.Find("LevelButton" + (i - levelPage * 16)).transform;
			foreach (Transform item10 in transform5)
			{
				if (item10.transform.name == "Stars")
				{
					foreach (Transform item11 in item10)
					{
						item11.gameObject.GetComponent<UISprite>().spriteName = "Empty_Star_Icon";
					}
				}
				if (item10.transform.name == "LevelState")
				{
					item10.localScale = new Vector3(0f, 0f, 0f);
				}
				if (item10.transform.name == "Bg")
				{
					item10.gameObject.GetComponent<UISprite>().spriteName = "Unactive";
				}
			}
		}
	}

	private void addToLog(string isPassed, Transform levelButton)
	{
		List<string> list = new List<string>();
		list.Add(currentQuestion.Id.ToString());
		list.Add(currentQuestion.Level.ToString());
		list.Add((lastTime - currentTime).ToString());
		list.Add(isPassed);
		list.Add(currentMove.ToString());
		levelInfo.Add(list);
		int num = 0;
		// Move count stored in the log is one less than currentMove when above 1: 5 moves logs 4,
		// 1 logs 1, 0 logs 0.
		if (currentMove > 1)
		{
			num = currentMove - 1;
		}
		else if (currentMove == 1)
		{
			num = currentMove;
		}
		int point = (int)currentTime;
		int num2 = currentQuestion.Level;
		steps = num;
		MainScript.Instance.totalPoint += pointMarket;
		MainScript.Instance.gameCount++;
		MainScript.Instance.addLogAll(pointMarket, num, point, System.DateTime.Now, MainScript.Instance.currentGame, num2);
		MainScript.Instance.writeToExistingDoc(Application.persistentDataPath + "/" + fileNameLog + ".xml", LogAsset);
		levelFinish = true;
	}

	public void restart(int action)
	{
		totalVikings = 0;
		ended = false;
		for (int i = 0; i < objs.Count; i++)
		{
			Object.Destroy(objs[i]);
		}
		objs.Clear();
		// Spots must be cleared before setBoard, because placing pieces marks spots full and boat
		// bounds read isFull.
		for (int j = 0; j < 6; j++)
		{
			for (int k = 0; k < 6; k++)
			{
				board[j, k].GetComponent<VikingSpot>().resetSpot();
			}
		}
		setBoard();
		// Action 0 restarts the clock; any other value keeps the elapsed time.
		if (action == 0)
		{
			currentTime = 0f;
		}
	}

	public void skip()
	{
		wrong++;
		// Goes back one level, no lower than 1, and counts the skip as wrong.
		currentLevel--;
		if (currentLevel < 1)
		{
			currentLevel = 1;
		}
		pickedQuestion = GetQuestion();
		restart(0);
	}

	public void removeFromSlots(Boat boat)
	{
		for (int i = 0; i < boat.Capacity + 1; i++)
		{
			board[(int)boat.spotCoordinates[i].x, (int)boat.spotCoordinates[i].y].GetComponent<VikingSpot>().resetSpot();
		}
	}

	public void placeToSpot(GameObject go, int col, int row)
	{
		Vector3 localPosition = board[col, row].transform.localPosition;
		if (go.tag == "Boat")
		{
			float capacity = go.GetComponent<Boat>().Capacity;
			int orientation = go.GetComponent<Boat>().Orientation;
			// Offset shifts the boat from its anchor spot along its axis: capacity 2 gives 2/6,
			// about 0.333.
			float num = capacity / ((capacity + 1f) * 2f);
			switch (orientation)
			{
			case 1:
				go.transform.localPosition = new Vector3(localPosition.x + num, localPosition.y, -1f);
				break;
			case 2:
				go.transform.localPosition = new Vector3(localPosition.x - num, localPosition.y, -1f);
				break;
			case 3:
				go.transform.localPosition = new Vector3(localPosition.x, localPosition.y - num, -1f);
				break;
			case 4:
				go.transform.localPosition = new Vector3(localPosition.x, localPosition.y + num, -1f);
				break;
			}
			go.GetComponent<Boat>().setBoatSpots(col, row);
		}
		else if (go.tag == "Viking")
		{
			go.transform.localPosition = new Vector3(board[col, row].transform.localPosition.x, board[col, row].transform.localPosition.y, -1f);
			board[col, row].GetComponent<VikingSpot>().setType("Viking", go);
			totalVikings++;
		}
	}

	public bool spotHasViking(int col, int row)
	{
		if (col < 0 || col > 5 || row < 0 || row > 5)
		{
			return false;
		}
		// True when any of the four orthogonal neighbours holds a viking; the cell itself is not
		// checked. Bounds guards keep edge cells from indexing outside 0-5.
		if ((col < 5 && board[col + 1, row].GetComponent<VikingSpot>().type == "Viking") || (row < 5 && board[col, row + 1].GetComponent<VikingSpot>().type == "Viking") || (col > 0 && board[col - 1, row].GetComponent<VikingSpot>().type == "Viking") || (row > 0 && board[col, row - 1].GetComponent<VikingSpot>().type == "Viking"))
		{
			return true;
		}
		return false;
	}

	public void bringItOn(GameObject obj)
	{
		Vector3 localScale = obj.transform.localScale;
		// Reparenting changes localScale through the parent's transform, so the scale read before
		// the move is restored afterwards.
		obj.transform.parent = GameObject.Find("Panel").transform;
		obj.transform.localScale = localScale;
	}

	public string GetQuestion()
	{
		// Only the first question of each level bucket is ever used.
		currentQuestion = questions[currentLevel - 1][0];
		return currentQuestion.Layout;
	}

	private string GetQuestionTest()
	{
		testQuestionNo++;
		if (questions[testLevelNo].Count <= testQuestionNo)
		{
			testQuestionNo = 0;
			testLevelNo++;
		}
		currentQuestion = questions[testLevelNo][testQuestionNo];
		return questions[testLevelNo][testQuestionNo].Layout;
	}

	public Vector4 getBoardBounds(Boat boat)
	{
		// Boat length in cells is capacity plus one.
		int num = boat.Capacity + 1;
		int orientation = boat.Orientation;
		int direction = boat.Direction;
		// Returns the world-space drag range as (max x, min x, min y, max y). The scan stops at
		// the first full spot in each direction, so a boat moves only until it meets something.
		if (orientation == 1 || orientation == 2)
		{
			int col = boat.spotCol;
			int row = boat.spotRow;
			int num2 = 0;
			int num3 = 6 - num;
			int num4 = 0;
			int num5 = 5;
			// Direction 1 on a horizontal boat scans the rows above and below across every cell of
			// the boat.
			if (direction == 1)
			{
				for (int i = row + 1; i < 6; i++)
				{
					for (int j = 0; j < num; j++)
					{
						if (board[col + j, i].GetComponent<VikingSpot>().isFull)
						{
							num5 = i - 1;
							break;
						}
					}
					// num5 still being 5 means no blocker yet; a blocker found at row 6 would
					// leave the same value.
					if (num5 != 5)
					{
						break;
					}
				}
				for (int num6 = row - 1; num6 >= 0; num6--)
				{
					for (int k = 0; k < num; k++)
					{
						if (board[col + k, num6].GetComponent<VikingSpot>().isFull)
						{
							num4 = num6 + 1;
							break;
						}
					}
					if (num4 != 0)
					{
						break;
					}
				}
			}
			else
			{
				// The scan starts just past the boat's far end; the max column is blocker minus
				// length. With length 3 and a blocker at column 5, the range ends at column 2.
				for (int l = col + num; l < 6; l++)
				{
					if (board[l, row].GetComponent<VikingSpot>().isFull)
					{
						num3 = l - num;
						break;
					}
				}
				for (int num7 = col - 1; num7 >= 0; num7--)
				{
					if (board[num7, row].GetComponent<VikingSpot>().isFull)
					{
						num2 = num7 + 1;
						break;
					}
				}
			}
			return new Vector4(board[num3, 0].transform.position.x, board[num2, 0].transform.position.x, board[0, num4].transform.position.y, board[0, num5].transform.position.y);
		}
		int col2 = boat.spotCol;
		int row2 = boat.spotRow;
		int num8 = 0;
		int num9 = 5;
		int num10 = 0;
		int num11 = 6 - num;
		if (direction == 2)
		{
			for (int m = col2 + 1; m < 6; m++)
			{
				for (int n = 0; n < num; n++)
				{
					if (board[m, row2 + n].GetComponent<VikingSpot>().isFull)
					{
						num9 = m - 1;
						break;
					}
				}
				if (num9 != 5)
				{
					break;
				}
			}
			for (int num12 = col2 - 1; num12 >= 0; num12--)
			{
				for (int num13 = 0; num13 < num; num13++)
				{
					if (board[num12, row2 + num13].GetComponent<VikingSpot>().isFull)
					{
						num8 = num12 + 1;
						break;
					}
				}
				if (num8 != 0)
				{
					break;
				}
			}
		}
		else
		{
			for (int num14 = row2 + num; num14 < 6; num14++)
			{
				if (board[col2, num14].GetComponent<VikingSpot>().isFull)
				{
					num11 = num14 - num;
					break;
				}
			}
			for (int num15 = row2 - 1; num15 >= 0; num15--)
			{
				if (board[col2, num15].GetComponent<VikingSpot>().isFull)
				{
					num10 = num15 + 1;
					break;
				}
			}
		}
		return new Vector4(board[num9, 0].transform.position.x, board[num8, 0].transform.position.x, board[0, num10].transform.position.y, board[0, num11].transform.position.y);
	}

	public void checkVikings()
	{
		List<GameObject> list = new List<GameObject>();
		List<GameObject> list2 = new List<GameObject>();
		for (int i = 0; i < objs.Count; i++)
		{
			if (objs[i].tag == "Viking")
			{
				string text = objs[i].GetComponent<Viking>().checkYourself();
				// Vikings in the same seat group are handled together: one match plays the
				// boarding animation, and several matches make them all hover so the player picks
				// one.
				if (text == "Seat1")
				{
					list.Add(objs[i]);
				}
				if (text == "Seat2")
				{
					list2.Add(objs[i]);
				}
			}
		}
		if (list.Count > 0)
		{
			if (list.Count == 1)
			{
				list[0].GetComponent<Viking>().getBoatAnim();
			}
			else
			{
				for (int j = 0; j < list.Count; j++)
				{
					list[j].GetComponent<Viking>().hover();
				}
			}
		}
		if (list2.Count <= 0)
		{
			return;
		}
		if (list2.Count == 1)
		{
			list2[0].GetComponent<Viking>().getBoatAnim();
			return;
		}
		for (int k = 0; k < list2.Count; k++)
		{
			list2[k].GetComponent<Viking>().hover();
		}
	}

	public void UnhowerAllVikings()
	{
		for (int i = 0; i < objs.Count; i++)
		{
			if (objs[i].tag == "Viking")
			{
				objs[i].GetComponent<Viking>().unhover();
			}
		}
	}

	private void printBoardPos()
	{
		printGap++;
		if (printGap == 100)
		{
			printGap = 0;
			string text = string.Empty;
			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < 6; j++)
				{
					text = text + board[j, i].GetComponent<VikingSpot>().type + "-";
				}
				text += "\n";
			}
		}
	}

	public void setCameraSize()
	{
		int num = Mathf.RoundToInt(Camera.allCameras[0].aspect * 100f);
		float num2 = (float)num / 100f;
		// Aspect is rounded to two decimals, so a 16:9 screen (1.7777) compares equal to 1.78.
		// Aspects not listed keep the camera's existing size.
		if (num2 == 1.5f)
		{
			Camera.allCameras[0].orthographicSize = 1.07f;
		}
		else if (num2 == 1.67f)
		{
			Camera.allCameras[0].orthographicSize = 1.02f;
		}
		else if (num2 == 1.78f)
		{
			Camera.allCameras[0].orthographicSize = 0.96f;
		}
		else if (num2 == 1.71f)
		{
			Camera.allCameras[0].orthographicSize = 1f;
		}
		else if (num2 == 1.6f)
		{
			Camera.allCameras[0].orthographicSize = 1.06f;
		}
		else if (num2 == 1.33f)
		{
			Camera.allCameras[0].orthographicSize = 1.065f;
		}
		else if (num2 == 1.7f)
		{
			Camera.allCameras[0].orthographicSize = 1.88f;
		}
		else if (num2 == 1.66f)
		{
			Camera.allCameras[0].orthographicSize = 1.92f;
		}
	}

	public void findStarCount()
	{
		// Star time limits double and then triple by tier: 20/40s for levels 1-12, 40/80s for
		// 13-33, 60/120s after. Points follow stars times 10, 20 or 30 per tier.
		if (currentLevel <= 12)
		{
			if (currentTime <= 20f)
			{
				FinishPopupEndEvent.starCount = 3;
				MainScript.Instance.vikingStarState = "1,3,1";
				currentPoint = 30;
			}
			else if (currentTime <= 40f)
			{
				FinishPopupEndEvent.starCount = 2;
				MainScript.Instance.vikingStarState = "1,2,1";
				currentPoint = 20;
			}
			else
			{
				FinishPopupEndEvent.starCount = 1;
				MainScript.Instance.vikingStarState = "1,1,1";
				currentPoint = 10;
			}
		}
		else if (currentLevel <= 33)
		{
			if (currentTime <= 40f)
			{
				FinishPopupEndEvent.starCount = 3;
				MainScript.Instance.vikingStarState = "1,3,1";
				currentPoint = 60;
			}
			else if (currentTime <= 80f)
			{
				FinishPopupEndEvent.starCount = 2;
				MainScript.Instance.vikingStarState = "1,2,1";
				currentPoint = 40;
			}
			else
			{
				FinishPopupEndEvent.starCount = 1;
				MainScript.Instance.vikingStarState = "1,1,1";
				currentPoint = 20;
			}
		}
		else if (currentTime <= 60f)
		{
			FinishPopupEndEvent.starCount = 3;
			MainScript.Instance.vikingStarState = "1,3,1";
			currentPoint = 90;
		}
		else if (currentTime <= 120f)
		{
			FinishPopupEndEvent.starCount = 2;
			MainScript.Instance.vikingStarState = "1,2,1";
			currentPoint = 60;
		}
		else
		{
			FinishPopupEndEvent.starCount = 1;
			MainScript.Instance.vikingStarState = "1,1,1";
			currentPoint = 30;
		}
	}

	public void levelFinished()
	{
		try
		{
			// Any failure while saving or loading the next layout is logged, and the panel tween
			// still runs below. An exception after Save has written leaves currentLevel unchanged.
			Save();
			currentLevel++;
			pickedQuestion = GetQuestion();
		}
		catch (System.Exception ex)
		{
			Debug.LogError("!!!!!!!!!!!!!Error : saveError" + ex.Message);
		}
		// levelFinish is set only by addToLog, so the results panel opens once per logged finish.
		if (levelFinish)
		{
			GameObject.Find("Panel2").transform.localScale = new Vector3(1f, 1f, 1f);
			TweenPosition component = GameObject.Find("Panel2").transform.FindChild("MainPanel").GetComponent<TweenPosition>();
			component.Reset();
			component.Play(true);
			component.eventReceiver = base.gameObject;
			component.callWhenFinished = "PanelTweenFinished";
			currentMove = 0;
			lastTime = (int)currentTime;
			levelFinish = false;
		}
	}

	private string getPath()
	{
		return Application.persistentDataPath + "/" + fileName + ".xml";
	}
}
