/*
 * Runs a 6×6 puzzle board where vikings must be brought onto boats. A level's layout string from
 * an XML asset is turned into viking and boat objects placed on a grid of spot objects. Each frame
 * after the layout loads, a timer advances and every viking is checked for a seat. When the last
 * viking is placed, the result is logged and an interstitial coroutine runs. The finish popup then
 * scores the time as stars and points, saves the star state to an XML file in persistent storage,
 * and unlocks the next level. Load draws one page of 16 level buttons from that file.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class VikingManager : MonoBehaviour
{
	/// <summary>
	/// Layout string of the level being played, split into cells by setBoard.
	/// </summary>
	public string pickedQuestion = string.Empty;

	/// <summary>
	/// These four values match the orientation codes used by createBoat and placeToSpot.
	/// </summary>
	public const int LEFT = 1;

	public const int RIGHT = 2;

	public const int UP = 3;

	public const int DOWN = 4;

	public const int gridSize = 6;

	/// <summary>
	/// Indexed [column, row]; filled once by initBoard and reused by every restart.
	/// </summary>
	public GameObject[,] board;

	public TextAsset GameAsset;

	public TextAsset SaveVikingAsset;

	public TextAsset LogAsset;

	/// <summary>
	/// Outer index is level number minus one; GetQuestion plays only the first entry of a level.
	/// </summary>
	public List<List<VikingQuestion>> questions;

	/// <summary>
	/// Vikings and boats made for the current layout, destroyed and cleared by restart.
	/// </summary>
	private List<GameObject> objs;

	/// <summary>
	/// Tiny positive start value, so the first Update takes it below zero and loads the first
	/// layout. It then stays negative, so that load runs once.
	/// </summary>
	public static float nextQuestionTime = 0.000000000001f;

	/// <summary>
	/// Static, so it carries the chosen level from the selection screen into this scene.
	/// </summary>
	public static int levelIndex = 1;

	public int currentLevel;

	/// <summary>
	/// Raised by placeToSpot for each viking placed on a spot and lowered by vikingPlaced; zero
	/// after a decrement ends the level.
	/// </summary>
	private int totalVikings;

	private VikingQuestion currentQuestion;

	public int currentMove;

	private float currentTime;

	/// <summary>
	/// Subtracted from currentTime in each log row; starts at 180 and then holds the previous
	/// level's finish time.
	/// </summary>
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

	/// <summary>
	/// Added to MainScript's total points on each logged finish; Load sets it to 20 when it draws a
	/// two-star button.
	/// </summary>
	public int pointMarket;

	private int starCount;

	private bool levelFinish;

	private int printGap;

	private void Start()
	{
		// The spot grid must exist before any layout loads, because restart resets every spot and
		// setBoard places pieces on them.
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

	/// <summary>
	/// Before the first layout loads, this only counts down. Afterwards, while not ended, it shows
	/// the elapsed time as mm:ss and checks seats each frame. For example, 125.3 s shows 02:05.
	/// </summary>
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
				int minutes = (int)(currentTime / 60f);
				int seconds = (int)(currentTime % 60f);
				textTime = string.Format("{0:00}:{1:00}", minutes, seconds);
				GameObject.Find("Time").GetComponent<UILabel>().text = textTime.ToString();
				checkVikings();
			}
		}
	}

	/// <summary>
	/// Makes one empty list per &lt;question&gt; element, then files each element under its "level"
	/// attribute minus one. A level of 3 lands in slot 2, so level numbers must not exceed the
	/// element count.
	/// </summary>
	private void initQuestions()
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(GameAsset.text);
		XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("question");
		questions = new List<List<VikingQuestion>>();
		for (int i = 0; i < elementsByTagName.Count; i++)
		{
			questions.Add(new List<VikingQuestion>());
		}
		levelPageCount = (questions.Count + 15) / 16;
		foreach (XmlNode item in elementsByTagName)
		{
			questions[int.Parse(item.Attributes["level"].Value) - 1].Add(new VikingQuestion(int.Parse(item.Attributes["level"].Value), int.Parse(item.Attributes["level"].Value), item.InnerText));
		}
		// Kept so Load can tell playable levels from locked ones.
		count = questions.Count;
	}

	/// <summary>
	/// Spot (column j, row i) sits at x = -134 + 100·j, y = 300 - 100·i. So (0,0) is at (-134, 300)
	/// and (5,5) is at (366, -200).
	/// </summary>
	private void initBoard()
	{
		board = new GameObject[gridSize, gridSize];
		for (int i = 0; i < gridSize; i++)
		{
			for (int j = 0; j < gridSize; j++)
			{
				GameObject spot = (GameObject)Object.Instantiate(Resources.Load("Spot"));
				spot.GetComponent<VikingSpot>().createSpot(j, i, new Vector3(-134 + 100 * j, 300 - 100 * i, -1f));
				board[j, i] = spot;
			}
		}
	}

	/// <summary>
	/// Each token is one cell in row-major order, so token 8 is column 2, row 1. "1" is a viking
	/// and "0" is empty water. Any other token is a boat whose second and third characters are
	/// orientation and capacity digits; '2' and '3' load BoatHR3.
	/// </summary>
	public void setBoard()
	{
		char[] separator = new char[] { ' ', ',', '.', ':', '\t', '\n' };
		string[] cells = pickedQuestion.Split(separator);
		for (int i = 0; i < cells.Length; i++)
		{
			if (cells[i] == "1")
			{
				GameObject viking = (GameObject)Object.Instantiate(Resources.Load("Viking"));
				viking.GetComponent<Viking>().Create(i % gridSize, i / gridSize, board);
				objs.Add(viking);
			}
			else
			{
				if (cells[i] == "0")
				{
					continue;
				}
				char[] token = cells[i].ToCharArray();
				int orientation = token[1] - '0';
				int capacity = token[2] - '0';
				GameObject boat = createBoat(orientation, capacity, i % gridSize, i / gridSize);
				objs.Add(boat);
			}
		}
	}

	/// <summary>
	/// Orientation 1 to 4 picks the left, right, up or down prefab family, and capacity is appended
	/// to the name.
	/// </summary>
	public GameObject createBoat(int orientation, int capacity, int col, int row)
	{
		GameObject boat;
		switch (orientation)
		{
		case 1:
			boat = (GameObject)Object.Instantiate(Resources.Load("BoatHL" + capacity));
			break;
		case 2:
			boat = (GameObject)Object.Instantiate(Resources.Load("BoatHR" + capacity));
			break;
		case 3:
			boat = (GameObject)Object.Instantiate(Resources.Load("BoatVU" + capacity));
			break;
		case 4:
			boat = (GameObject)Object.Instantiate(Resources.Load("BoatVD" + capacity));
			break;
		default:
			boat = null;
			break;
		}
		boat.GetComponent<Boat>().setBoat(orientation, capacity, col, row);
		return boat;
	}

	public void placeBoatToBoard(int x, int y, GameObject go, string type)
	{
		board[x, y].GetComponent<VikingSpot>().setType(type, go);
	}

	/// <summary>
	/// Clears the viking's old spot before moving it onto the boat cell through placeToSpot.
	/// </summary>
	public void vikingPlaced(int col, int row, GameObject go, int boatCol, int boatRow)
	{
		board[col, row].GetComponent<VikingSpot>().resetSpot();
		placeToSpot(go, boatCol, boatRow);
		totalVikings--;
		if (totalVikings == 0)
		{
			// Setting ended stops Update's timer and seat checks.
			ended = true;
			addToLog("1", null);
			StartCoroutine(activateFinish());
		}
	}

	/// <summary>
	/// Waits one second after the last viking is placed before running the interstitial coroutine.
	/// </summary>
	private System.Collections.IEnumerator activateFinish()
	{
		yield return new WaitForSeconds(1f);
		StartCoroutine(GameObject.Find("Manager").GetComponent<InterstitialAds>().showInterstitial());
	}

	/// <summary>
	/// Keeps a separate persistent counter per level band, keyed on levelIndex. Levels up to 12
	/// return true on every 4th call, levels 13 to 33 on every 2nd call, and later levels on every
	/// call.
	/// </summary>
	public bool evaluateAds()
	{
		int firstDegreeAds = PlayerPrefs.GetInt("FirstDegreeAds", 0);
		int secondDegreeAds = PlayerPrefs.GetInt("SecondDegreeAds", 0);
		int thirdDegreeAds = PlayerPrefs.GetInt("ThirdDegreeAds", 0);
		if (levelIndex <= 12)
		{
			firstDegreeAds++;
			PlayerPrefs.SetInt("FirstDegreeAds", firstDegreeAds);
			if (firstDegreeAds % 4 == 0)
			{
				return true;
			}
			return false;
		}
		if (levelIndex <= 33)
		{
			secondDegreeAds++;
			PlayerPrefs.SetInt("SecondDegreeAds", secondDegreeAds);
			if (secondDegreeAds % 2 == 0)
			{
				return true;
			}
			return false;
		}
		thirdDegreeAds++;
		PlayerPrefs.SetInt("ThirdDegreeAds", thirdDegreeAds);
		return true;
	}

	public void showFinishPopup()
	{
		// findStarCount must run before Save, because Save writes the star state that
		// findStarCount stores in MainScript.
		GameObject.Find("TransparentBack").transform.localScale = new Vector3(1152f, 720f, 1f);
		GameObject.Find("Manager").GetComponent<InterstitialAds>().destroyInterstitial();
		findStarCount();
		int minutes = (int)(currentTime / 60f);
		int seconds = (int)(currentTime % 60f);
		GameObject.Find("FinishTime").GetComponent<UILabel>().text = $"{minutes:00}:{seconds:00}";
		GameObject.Find("Move").GetComponent<UILabel>().text = currentMove.ToString();
		GameObject.Find("Point").GetComponent<UILabel>().text = currentPoint.ToString();
		if (Application.systemLanguage.ToString().Equals("Turkish"))
		{
		}
		else
		{
			GameObject.Find("FinishTimeLabel").GetComponent<UILabel>().text = "TIME";
			GameObject.Find("MoveLabel").GetComponent<UILabel>().text = "MOVE";
			GameObject.Find("PointLabel").GetComponent<UILabel>().text = "POINT";
		}
		Save();
		GameObject finishPopup = GameObject.Find("FinishPopup");
		finishPopup.GetComponent<Animator>().Play("FinishPopup");
		finishPopup.GetComponent<Animator>().enabled = true;
	}

	/// <summary>
	/// On first use, copies the bundled save template to persistent storage so Save and Load always
	/// have a file to read.
	/// </summary>
	private void CheckExistsXML()
	{
		if (!File.Exists(getPath()))
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(SaveVikingAsset.text);
			StreamWriter textWriter = File.CreateText(getPath());
			xmlDocument.Save(textWriter);
			textWriter.Close();
		}
	}

	/// <summary>
	/// Writes the star state into child currentLevel - 1 of each &lt;questions&gt; element, then
	/// rewrites the whole file. LastPlayedLevel advances by one only when the level just played
	/// equals it, so replays unlock nothing.
	/// </summary>
	public void Save()
	{
		CheckExistsXML();
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.Load(getPath());
		XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("questions");
		foreach (XmlNode item in elementsByTagName)
		{
			item.ChildNodes[currentLevel - 1].InnerText = MainScript.Instance.vikingStarState;
		}
		if (levelIndex == PlayerPrefs.GetInt("LastPlayedLevel", 1))
		{
			PlayerPrefs.SetInt("LastPlayedLevel", PlayerPrefs.GetInt("LastPlayedLevel", 1) + 1);
		}
		StreamWriter textWriter = File.CreateText(getPath());
		xmlDocument.Save(textWriter);
		textWriter.Close();
	}

	/// <summary>
	/// Page p covers levels p·16+1 to (p+1)·16, mapped onto buttons 1 to 16. Page 1 shows levels 17
	/// to 32 on LevelButton1 to LevelButton16. Saved states "1,1,1", "1,2,1" and "1,3,1" light one,
	/// two or three stars and enable the button. Any other text hides the stars and greys the
	/// background.
	/// </summary>
	public void Load()
	{
		CheckExistsXML();
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.Load(getPath());
		XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("questions");
		for (int i = levelPage * 16 + 1; i <= (levelPage + 1) * 16; i++)
		{
			// Levels past count take the locked, empty-star branch further down.
			if (i <= count)
			{
				foreach (XmlNode questionsNode in elementsByTagName)
				{
					XmlNodeList childNodes = questionsNode.ChildNodes;
					if (childNodes[i - 1].InnerText == "1,1,1")
					{
						Transform button = GameObject.Find("LevelButton" + (i - levelPage * 16)).transform;
						foreach (Transform child in button)
						{
							if (child.transform.name == "Stars")
							{
								foreach (Transform star in child)
								{
									if (star.gameObject.transform.name == "Star1")
									{
										star.gameObject.GetComponent<UISprite>().spriteName = "Star_Icon";
										star.localScale = new Vector3(0.10625f, 0.1f, 0.003125f);
									}
									else if (star.gameObject.transform.name == "Star2" || star.gameObject.transform.name == "Star3")
									{
										star.gameObject.GetComponent<UISprite>().spriteName = "Empty_Star_Icon";
										star.localScale = new Vector3(0.10625f, 0.1f, 0.003125f);
									}
								}
							}
							if (child.transform.name == "LevelState")
							{
								child.localScale = new Vector3(0f, 0f, 0f);
							}
							if (child.transform.name == "LevelLabel")
							{
								child.GetComponent<UILabel>().enabled = true;
							}
							if (child.transform.name == "Bg")
							{
								child.gameObject.GetComponent<UISprite>().spriteName = "Active";
							}
						}
					}
					else if (childNodes[i - 1].InnerText == "1,2,1")
					{
						Transform button = GameObject.Find("LevelButton" + (i - levelPage * 16)).transform;
						foreach (Transform child in button)
						{
							if (child.transform.name == "Stars")
							{
								foreach (Transform star in child)
								{
									if (star.gameObject.transform.name == "Star1" || star.gameObject.transform.name == "Star2")
									{
										star.gameObject.GetComponent<UISprite>().spriteName = "Star_Icon";
										star.localScale = new Vector3(0.10625f, 0.1f, 0.003125f);
										pointMarket = 20;
									}
									else if (star.gameObject.transform.name == "Star3")
									{
										star.gameObject.GetComponent<UISprite>().spriteName = "Empty_Star_Icon";
										star.localScale = new Vector3(0.10625f, 0.1f, 0.003125f);
									}
								}
							}
							if (child.transform.name == "LevelState")
							{
								child.localScale = new Vector3(0f, 0f, 0f);
							}
							if (child.transform.name == "LevelLabel")
							{
								child.GetComponent<UILabel>().enabled = true;
							}
							if (child.transform.name == "Bg")
							{
								child.gameObject.GetComponent<UISprite>().spriteName = "Active";
							}
						}
					}
					else if (childNodes[i - 1].InnerText == "1,3,1")
					{
						Transform button = GameObject.Find("LevelButton" + (i - levelPage * 16)).transform;
						foreach (Transform child in button)
						{
							if (child.transform.name == "Stars")
							{
								foreach (Transform star in child)
								{
									star.gameObject.GetComponent<UISprite>().spriteName = "Star_Icon";
									star.localScale = new Vector3(0.10625f, 0.1f, 0.003125f);
								}
							}
							if (child.transform.name == "LevelState")
							{
								child.localScale = new Vector3(0f, 0f, 0f);
							}
							if (child.transform.name == "LevelLabel")
							{
								child.GetComponent<UILabel>().enabled = true;
							}
							if (child.transform.name == "Bg")
							{
								child.gameObject.GetComponent<UISprite>().spriteName = "Active";
							}
						}
					}
					else
					{
						Transform button = GameObject.Find("LevelButton" + (i - levelPage * 16)).transform;
						foreach (Transform child in button)
						{
							if (child.transform.name == "Stars")
							{
								foreach (Transform star in child)
								{
									star.gameObject.GetComponent<UISprite>().spriteName = "Empty_Star_Icon";
									star.localScale = new Vector3(0f, 0f, 0f);
								}
							}
							if (child.transform.name == "LevelState")
							{
								child.localScale = new Vector3(0f, 0f, 0f);
							}
							if (child.transform.name == "Bg")
							{
								child.gameObject.GetComponent<UISprite>().spriteName = "Unactive";
							}
						}
					}
				}
				continue;
			}
			Transform levelButton = GameObject.Find("LevelButton" + (i - levelPage * 16)).transform;
			foreach (Transform child in levelButton)
			{
				if (child.transform.name == "Stars")
				{
					foreach (Transform star in child)
					{
						star.gameObject.GetComponent<UISprite>().spriteName = "Empty_Star_Icon";
					}
				}
				if (child.transform.name == "LevelState")
				{
					child.localScale = new Vector3(0f, 0f, 0f);
				}
				if (child.transform.name == "Bg")
				{
					child.gameObject.GetComponent<UISprite>().spriteName = "Unactive";
				}
			}
		}
	}

	/// <summary>
	/// Records id, level, lastTime minus elapsed time, the pass flag and moves. With lastTime 180
	/// and 42.5 s elapsed, the time column holds 137.5.
	/// </summary>
	private void addToLog(string isPassed, Transform levelButton)
	{
		List<string> info = new List<string>();
		info.Add(currentQuestion.Id.ToString());
		info.Add(currentQuestion.Level.ToString());
		info.Add((lastTime - currentTime).ToString());
		info.Add(isPassed);
		info.Add(currentMove.ToString());
		levelInfo.Add(info);
		// Logged moves are one less than currentMove when it exceeds 1: 5 moves log as 4, while 1
		// stays 1 and 0 stays 0.
		int loggedMoves = 0;
		if (currentMove > 1)
		{
			loggedMoves = currentMove - 1;
		}
		else if (currentMove == 1)
		{
			loggedMoves = currentMove;
		}
		int seconds = (int)currentTime;
		steps = loggedMoves;
		MainScript.Instance.totalPoint += pointMarket;
		MainScript.Instance.gameCount++;
		MainScript.Instance.addLogAll(pointMarket, loggedMoves, seconds, System.DateTime.Now, MainScript.Instance.currentGame, currentQuestion.Level);
		MainScript.Instance.writeToExistingDoc(Application.persistentDataPath + "/" + fileNameLog + ".xml", LogAsset);
		// Lets levelFinished show the next-level panel once per logged finish.
		levelFinish = true;
	}

	/// <summary>
	/// Rebuilds the current layout from scratch. totalVikings restarts at zero so only the new
	/// pieces count. An action of 0 also resets the timer; any other value keeps the elapsed time.
	/// </summary>
	public void restart(int action)
	{
		totalVikings = 0;
		ended = false;
		for (int i = 0; i < objs.Count; i++)
		{
			Object.Destroy(objs[i]);
		}
		objs.Clear();
		for (int j = 0; j < gridSize; j++)
		{
			for (int k = 0; k < gridSize; k++)
			{
				board[j, k].GetComponent<VikingSpot>().resetSpot();
			}
		}
		setBoard();
		if (action == 0)
		{
			currentTime = 0f;
		}
	}

	/// <summary>
	/// Counts a wrong answer and steps back one level, never below level 1, before reloading.
	/// </summary>
	public void skip()
	{
		wrong++;
		currentLevel--;
		if (currentLevel < 1)
		{
			currentLevel = 1;
		}
		pickedQuestion = GetQuestion();
		restart(0);
	}

	/// <summary>
	/// A boat covers Capacity + 1 cells, the same length getBoardBounds uses, and each listed cell
	/// is emptied.
	/// </summary>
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
			// With capacity 2, the offset is 2 / (3·2) ≈ 0.333. It shifts the boat along its
			// orientation from the anchor spot.
			float offset = capacity / ((capacity + 1f) * 2f);
			switch (orientation)
			{
			case 1:
				go.transform.localPosition = new Vector3(localPosition.x + offset, localPosition.y, -1f);
				break;
			case 2:
				go.transform.localPosition = new Vector3(localPosition.x - offset, localPosition.y, -1f);
				break;
			case 3:
				go.transform.localPosition = new Vector3(localPosition.x, localPosition.y - offset, -1f);
				break;
			case 4:
				go.transform.localPosition = new Vector3(localPosition.x, localPosition.y + offset, -1f);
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

	/// <summary>
	/// Looks only at the four orthogonal neighbours, not the spot itself. Out-of-grid coordinates
	/// give false, and each neighbour test is guarded so edge spots never index outside the board.
	/// </summary>
	public bool spotHasViking(int col, int row)
	{
		if (col < 0 || col > 5 || row < 0 || row > 5)
		{
			return false;
		}
		if ((col < 5 && board[col + 1, row].GetComponent<VikingSpot>().type == "Viking") || (row < 5 && board[col, row + 1].GetComponent<VikingSpot>().type == "Viking") || (col > 0 && board[col - 1, row].GetComponent<VikingSpot>().type == "Viking") || (row > 0 && board[col, row - 1].GetComponent<VikingSpot>().type == "Viking"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reparenting under Panel can change local scale, so the scale is saved and restored.
	/// </summary>
	public void bringItOn(GameObject obj)
	{
		Vector3 localScale = obj.transform.localScale;
		obj.transform.parent = GameObject.Find("Panel").transform;
		obj.transform.localScale = localScale;
	}

	public string GetQuestion()
	{
		currentQuestion = questions[currentLevel - 1][0];
		return currentQuestion.Layout;
	}

	/// <summary>
	/// Walks every question of each level in turn, then rolls over to the next level's first
	/// question.
	/// </summary>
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

	/// <summary>
	/// Returns world-space slide limits as (x of the furthest right column, x of the furthest left
	/// column, y of the top row, y of the bottom row). Each limit stops one cell short of the
	/// nearest occupied spot. Boats of orientation 1 or 2 with direction 1 scan rows across all
	/// their cells; otherwise they scan their own row.
	/// </summary>
	public Vector4 getBoardBounds(Boat boat)
	{
		int length = boat.Capacity + 1;
		int orientation = boat.Orientation;
		int direction = boat.Direction;
		if (orientation == 1 || orientation == 2)
		{
			int col = boat.spotCol;
			int row = boat.spotRow;
			int minCol = 0;
			int maxCol = gridSize - length;
			int minRow = 0;
			int maxRow = 5;
			if (direction == 1)
			{
				for (int i = row + 1; i < gridSize; i++)
				{
					for (int j = 0; j < length; j++)
					{
						if (board[col + j, i].GetComponent<VikingSpot>().isFull)
						{
							maxRow = i - 1;
							break;
						}
					}
					// maxRow still being 5 means no blocker yet; a blocker found at row 6 would
					// leave the same value.
					if (maxRow != 5)
					{
						break;
					}
				}
				for (int r = row - 1; r >= 0; r--)
				{
					for (int k = 0; k < length; k++)
					{
						if (board[col + k, r].GetComponent<VikingSpot>().isFull)
						{
							minRow = r + 1;
							break;
						}
					}
					if (minRow != 0)
					{
						break;
					}
				}
			}
			else
			{
				// For a boat of length 3 at column 1, an occupied spot at column 5 gives maxCol =
				// 5 - 3 = 2. This keeps the boat's far end at column 4.
				for (int l = col + length; l < gridSize; l++)
				{
					if (board[l, row].GetComponent<VikingSpot>().isFull)
					{
						maxCol = l - length;
						break;
					}
				}
				for (int c = col - 1; c >= 0; c--)
				{
					if (board[c, row].GetComponent<VikingSpot>().isFull)
					{
						minCol = c + 1;
						break;
					}
				}
			}
			return new Vector4(board[maxCol, 0].transform.position.x, board[minCol, 0].transform.position.x, board[0, minRow].transform.position.y, board[0, maxRow].transform.position.y);
		}
		int boatCol = boat.spotCol;
		int boatRow = boat.spotRow;
		int firstCol = 0;
		int lastCol = 5;
		int firstRow = 0;
		int lastRow = gridSize - length;
		if (direction == 2)
		{
			for (int m = boatCol + 1; m < gridSize; m++)
			{
				for (int n = 0; n < length; n++)
				{
					if (board[m, boatRow + n].GetComponent<VikingSpot>().isFull)
					{
						lastCol = m - 1;
						break;
					}
				}
				if (lastCol != 5)
				{
					break;
				}
			}
			for (int c = boatCol - 1; c >= 0; c--)
			{
				for (int n = 0; n < length; n++)
				{
					if (board[c, boatRow + n].GetComponent<VikingSpot>().isFull)
					{
						firstCol = c + 1;
						break;
					}
				}
				if (firstCol != 0)
				{
					break;
				}
			}
		}
		else
		{
			// For a boat of length 2 at row 1, an occupied spot at row 4 gives lastRow = 4 - 2 =
			// 2.
			for (int r = boatRow + length; r < gridSize; r++)
			{
				if (board[boatCol, r].GetComponent<VikingSpot>().isFull)
				{
					lastRow = r - length;
					break;
				}
			}
			for (int r = boatRow - 1; r >= 0; r--)
			{
				if (board[boatCol, r].GetComponent<VikingSpot>().isFull)
				{
					firstRow = r + 1;
					break;
				}
			}
		}
		return new Vector4(board[lastCol, 0].transform.position.x, board[firstCol, 0].transform.position.x, board[0, firstRow].transform.position.y, board[0, lastRow].transform.position.y);
	}

	/// <summary>
	/// Each viking reports which seat it can reach. A seat claimed by exactly one viking animates
	/// that viking onto the boat. A seat claimed by several makes them all hover. The two seats are
	/// handled independently.
	/// </summary>
	public void checkVikings()
	{
		List<GameObject> seat1Vikings = new List<GameObject>();
		List<GameObject> seat2Vikings = new List<GameObject>();
		for (int i = 0; i < objs.Count; i++)
		{
			if (objs[i].tag == "Viking")
			{
				string seat = objs[i].GetComponent<Viking>().checkYourself();
				if (seat == "Seat1")
				{
					seat1Vikings.Add(objs[i]);
				}
				if (seat == "Seat2")
				{
					seat2Vikings.Add(objs[i]);
				}
			}
		}
		if (seat1Vikings.Count > 0)
		{
			if (seat1Vikings.Count == 1)
			{
				seat1Vikings[0].GetComponent<Viking>().getBoatAnim();
			}
			else
			{
				for (int j = 0; j < seat1Vikings.Count; j++)
				{
					seat1Vikings[j].GetComponent<Viking>().hover();
				}
			}
		}
		if (seat2Vikings.Count <= 0)
		{
			return;
		}
		if (seat2Vikings.Count == 1)
		{
			seat2Vikings[0].GetComponent<Viking>().getBoatAnim();
			return;
		}
		for (int k = 0; k < seat2Vikings.Count; k++)
		{
			seat2Vikings[k].GetComponent<Viking>().hover();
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
			for (int i = 0; i < gridSize; i++)
			{
				for (int j = 0; j < gridSize; j++)
				{
					text = text + board[j, i].GetComponent<VikingSpot>().type + "-";
				}
				text += "\n";
			}
		}
	}

	/// <summary>
	/// Rounds the aspect to two decimals before matching. 16:9 gives 1.7778, which becomes 178,
	/// then 1.78, and size 0.96. Aspects not listed keep the camera's current size.
	/// </summary>
	public void setCameraSize()
	{
		int num = Mathf.RoundToInt(Camera.allCameras[0].aspect * 100f);
		float aspect = num / 100f;
		if (aspect == 1.5f)
		{
			Camera.allCameras[0].orthographicSize = 1.07f;
		}
		else if (aspect == 1.67f)
		{
			Camera.allCameras[0].orthographicSize = 1.02f;
		}
		else if (aspect == 1.78f)
		{
			Camera.allCameras[0].orthographicSize = 0.96f;
		}
		else if (aspect == 1.71f)
		{
			Camera.allCameras[0].orthographicSize = 1f;
		}
		else if (aspect == 1.6f)
		{
			Camera.allCameras[0].orthographicSize = 1.06f;
		}
		else if (aspect == 1.33f)
		{
			Camera.allCameras[0].orthographicSize = 1.065f;
		}
		else if (aspect == 1.7f)
		{
			Camera.allCameras[0].orthographicSize = 1.88f;
		}
		else if (aspect == 1.66f)
		{
			Camera.allCameras[0].orthographicSize = 1.92f;
		}
	}

	/// <summary>
	/// Time limits and points grow with the level band: up to level 12 uses 20/40 s, up to 33 uses
	/// 40/80 s, and beyond uses 60/120 s. For example, level 20 finished in 55 s gives two stars,
	/// "1,2,1" and 40 points.
	/// </summary>
	public void findStarCount()
	{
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

	/// <summary>
	/// Saves, moves to the next level and loads its layout. Past the last level, indexing questions
	/// throws and is caught here, so the panel logic below still runs.
	/// </summary>
	public void levelFinished()
	{
		try
		{
			Save();
			currentLevel++;
			pickedQuestion = GetQuestion();
		}
		catch (System.Exception ex)
		{
			Debug.LogError("!!!!!!!!!!!!!Error : saveError" + ex.Message);
		}
		if (levelFinish)
		{
			GameObject.Find("Panel2").transform.localScale = new Vector3(1f, 1f, 1f);
			TweenPosition tweenPosition = GameObject.Find("Panel2").transform.FindChild("MainPanel").GetComponent<TweenPosition>();
			tweenPosition.Reset();
			tweenPosition.Play(true);
			tweenPosition.eventReceiver = gameObject;
			tweenPosition.callWhenFinished = "PanelTweenFinished";
			currentMove = 0;
			// Becomes lastTime for the next log row.
			lastTime = (int)currentTime;
			levelFinish = false;
		}
	}

	private string getPath()
	{
		return Application.persistentDataPath + "/" + fileName + ".xml";
	}
}
