// The example that does Unity's part: it sets the engine's settings, builds the scenes and
// prefabs, runs the frame loop and turns typed commands into the input events Unity would send.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Start runs once, then each line of standard input goes through Run until input ends. A
	/// command that throws prints an error line holding the command, and the loop goes on. This
	/// covers an unknown name for GameObject.Find or a bad number. Exceptions inside script methods
	/// are already caught and logged by Engine.Call, so they never reach this catch.
	/// </summary>
	public static void Main(string[] args)
	{
		Start(args);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + line + ": " + e.Message);
			}
		}
	}

	/// <summary>Applies the command line options, registers the scenes and prefabs and loads the first scene.</summary>
	public static void Start(string[] args)
	{
		// Reset comes first, so a second Start in the same process begins with no objects, no
		// coroutines and time at zero before any setting is applied.
		Engine.Reset();
		// These are defaults; the option loop below can override each of them.
		Application.systemLanguage = SystemLanguage.English;
		Screen.width = 1280;
		Screen.height = 720;
		Screen.dpi = 160f;
		string scene = "Dashboard";
		int level = 1;
		// Options are read as name/value pairs, and the loop stops while a value is still
		// available. A trailing option with no value is ignored: ["--scene", "InGame", "--dpi"]
		// sets the scene and skips --dpi.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			string value = args[i + 1];
			switch (args[i])
			{
			case "--data":
				Application.persistentDataPath = Path.GetFullPath(value);
				break;
			case "--lang":
				// Enum.Parse is case-sensitive here, so the value must match a SystemLanguage
				// member exactly.
				Application.systemLanguage = Enum.Parse<SystemLanguage>(value);
				break;
			case "--screen":
				// "--screen 800x600" gives width 800 and height 600. A value without 'x' makes
				// index [1] throw, and Start runs outside Main's try.
				Screen.width = int.Parse(value.Split('x')[0]);
				Screen.height = int.Parse(value.Split('x')[1]);
				break;
			case "--dpi":
				Screen.dpi = float.Parse(value, CultureInfo.InvariantCulture);
				break;
			case "--scene":
				scene = value;
				break;
			case "--level":
				level = int.Parse(value);
				break;
			default:
				throw new ArgumentException("unknown option " + args[i]);
			}
		}
		// This runs after the options, so a --data path exists before any script writes there; an
		// existing directory is left as is.
		Directory.CreateDirectory(Application.persistentDataPath);
		// Localization takes the enum's name, so it follows --lang as well as the English default.
		Localization.instance.currentLanguage = Application.systemLanguage.ToString();
		Scenes.Register();
		// Both statics are set before LoadScene, so they are in place when the scene's scripts run
		// Awake and Start in the frame below.
		VikingManager.levelIndex = level;
		VikingManager.nextQuestionTime = 0.1f;
		Engine.LoadScene(scene);
		// This one frame is where the new scene's components get Awake, OnEnable and Start, since
		// the engine defers them to the next Frame.
		Frames(1);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	/// <summary>Runs one typed command; each runs at least one frame.</summary>
	public static void Run(string line)
	{
		// The path is the rest of the trimmed line after the first word, with inner spaces kept.
		// "click Canvas/Panel 1/X" gives path "Canvas/Panel 1/X", while word splits it in two.
		string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
			return;
		string path = line.Trim().Substring(word[0].Length).Trim();
		switch (word[0])
		{
		case "wait":
			// Seconds turn into frames at 30 a second, at least one: "wait 0.5" runs 15 frames and
			// "wait 0" runs 1. The return skips the trailing frame.
			Frames(Math.Max(1, (int)Math.Round(double.Parse(word[1], CultureInfo.InvariantCulture) * 30)));
			return;
		case "click":
			// A null from Find throws here and Main reports it. A Button is invoked only when
			// interactable; other objects get an OnClick message.
			GameObject clicked = GameObject.Find(path);
			if (clicked.GetComponent<Button>() != null)
			{
				if (clicked.GetComponent<Button>().interactable)
					clicked.GetComponent<Button>().onClick.Invoke();
			}
			else
				clicked.SendMessage("OnClick");
			break;
		case "send":
			// No fourth word gives null, an integer word gives an int, and anything else is joined
			// with the words after it. "send X Y 3" passes 3; "send X Y a b" passes "a b".
			object argument = word.Length < 4 ? null : int.TryParse(word[3], out int number) ? number : (object)string.Join(" ", word.Skip(3));
			GameObject.Find(word[1]).SendMessage(word[2], argument);
			break;
		case "drag":
			Drag(int.Parse(word[1]), int.Parse(word[2]), int.Parse(word[3]), int.Parse(word[4]));
			// Drag runs its own frames, including one after the release, so no trailing frame is
			// added.
			return;
		case "tap":
			// The board is indexed [col, row]. The tapped object is whatever the spot's On field
			// holds, and its Animation child gets OnPress true, then false one frame later.
			GameObject viking = Board()[int.Parse(word[1]), int.Parse(word[2])].GetComponent<VikingSpot>().On;
			viking.transform.FindChild("Animation").gameObject.SendMessage("OnPress", true);
			Frames(1);
			viking.transform.FindChild("Animation").gameObject.SendMessage("OnPress", false);
			break;
		case "key":
			Input.keysDown.Add(Enum.Parse<KeyCode>(word[1]));
			break;
		case "scroll":
			Scroll(float.Parse(word[1], CultureInfo.InvariantCulture));
			break;
		case "swipe":
			// A swipe starts at the screen centre, with Began for one frame and then Ended shifted
			// horizontally, with no Moved phase. At 1280x720, "swipe -300" goes from (640, 360) to
			// (340, 360).
			Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Input.touches = new[] { new Touch { position = start, phase = TouchPhase.Began } };
			Frames(1);
			Input.touches = new[] { new Touch { position = start + new Vector2(float.Parse(word[1], CultureInfo.InvariantCulture), 0f), phase = TouchPhase.Ended } };
			break;
		case "board":
			foreach (string row in BoardRows())
				Console.WriteLine(row);
			break;
		case "print":
			// With no path, every shown object is printed.
			Print(path.Length > 0 ? path : null);
			break;
		case "prefs":
			foreach (var pref in PlayerPrefs.All)
				Console.WriteLine(pref.Key + "=" + pref.Value);
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
		// Every command that does not return above ends with one frame, so its effects are
		// processed before the next line is read.
		Frames(1);
	}

	/// <summary>
	/// This reads the VikingManager on the object named Main, so board, tap and drag work only in
	/// the InGame scene.
	/// </summary>
	static GameObject[,] Board() { return GameObject.Find("Main").GetComponent<VikingManager>().board; }

	/// <summary>The board row by row: '.' water, 'V' viking, 'B' hull or taken seat, '1'/'2' free seats.</summary>
	public static string[] BoardRows()
	{
		GameObject[,] board = Board();
		// Rows are the outer loop and columns the inner one over a fixed 6x6. Because the board is
		// indexed [col, row], each string is one row read left to right. Any other type prints
		// '.'.
		return Enumerable.Range(0, 6).Select(row => string.Concat(Enumerable.Range(0, 6).Select(col =>
		{
			switch (board[col, row].GetComponent<VikingSpot>().type)
			{
			case "Viking": return 'V';
			case "Boat": return 'B';
			case "Seat1": return '1';
			case "Seat2": return '2';
			default: return '.';
			}
		}))).ToArray();
	}

	/// <summary>Presses the boat on a cell, moves the pointer a tenth of a cell a frame and releases, as NGUI sends it.</summary>
	static void Drag(int col, int row, int dcol, int drow)
	{
		GameObject[,] board = Board();
		GameObject boat = board[col, row].GetComponent<VikingSpot>().On;
		Camera camera = Camera.allCameras[0];
		// cellX and cellY are the screen offsets of one cell, measured between neighbouring corner
		// cells, so the move follows the camera's projection.
		Vector3 start = camera.WorldToScreenPoint(board[col, row].transform.position);
		Vector3 cellX = camera.WorldToScreenPoint(board[1, 0].transform.position) - camera.WorldToScreenPoint(board[0, 0].transform.position);
		Vector3 cellY = camera.WorldToScreenPoint(board[0, 1].transform.position) - camera.WorldToScreenPoint(board[0, 0].transform.position);
		Vector3 move = cellX * dcol + cellY * drow;
		// Each cell along the longer axis takes ten steps. A move of 2 columns and 0 rows gives 20
		// steps of a tenth of a cell each; 0 and 0 gives one step with no movement.
		int steps = Math.Max(1, Math.Max(Math.Abs(dcol), Math.Abs(drow)) * 10);
		Input.mousePosition = new Vector3(start.x, start.y, 0f);
		boat.SendMessage("OnPress", true);
		Frames(1);
		for (int i = 1; i <= steps; i++)
		{
			Vector3 previous = Input.mousePosition;
			Vector3 next = start + move * ((float)i / steps);
			Input.mousePosition = new Vector3(next.x, next.y, 0f);
			// OnDrag receives only the delta from the previous pointer position, not the absolute
			// position.
			boat.SendMessage("OnDrag", (Vector2)(Input.mousePosition - previous));
			Frames(1);
		}
		boat.SendMessage("OnPress", false);
		Frames(1);
	}

	/// <summary>Drags the carousel to a normalized position over ten frames, with the drag events around it.</summary>
	static void Scroll(float to)
	{
		// First throws when the scene has no ScrollRect, and only the first one found is driven.
		ScrollRect rect = Engine.Objects.Select(o => o.GetComponent<ScrollRect>()).First(r => r != null);
		rect.GetComponent<IBeginDragHandler>().OnBeginDrag(new PointerEventData());
		float from = rect.horizontalNormalizedPosition;
		for (int i = 1; i <= 10; i++)
		{
			// The position moves linearly in ten equal parts. From 0 to 1 it sets 0.1, 0.2 and so
			// on up to 1.0, running a frame after each.
			rect.horizontalNormalizedPosition = from + (to - from) * i / 10f;
			Frames(1);
		}
		rect.GetComponent<IEndDragHandler>().OnEndDrag(new PointerEventData());
	}

	/// <summary>One line for each active object that shows something: its path and what it shows.</summary>
	static void Print(string under)
	{
		// The list is copied, so objects made or removed while printing do not disturb the walk.
		foreach (GameObject go in Engine.Objects.ToList())
		{
			string path = Engine.PathOf(go.transform);
			// A filter matches the object itself and its descendants. "Canvas" matches
			// "Canvas/Panel 1" but not "CanvasX".
			if (!go.activeInHierarchy || (under != null && path != under && !path.StartsWith(under + "/")))
				continue;
			StringBuilder shown = new StringBuilder();
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled)
				shown.Append(" text=\"" + label.text + "\"");
			Text text = go.GetComponent<Text>();
			if (text != null && text.enabled)
				shown.Append(" text=\"" + text.text + "\"");
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled)
				shown.Append(" sprite=" + sprite.spriteName);
			Image image = go.GetComponent<Image>();
			// An Image is reported even when disabled, as image=off, while labels, texts and
			// sprites appear only when enabled.
			if (image != null)
				shown.Append((image.sprite != null ? " sprite=" + image.sprite.name : "") + " image=" + (image.enabled ? "on" : "off"));
			Animator animator = go.GetComponent<Animator>();
			if (animator != null && animator.state != null)
				shown.Append(" anim=" + animator.state);
			// Objects hidden by a zero scale, such as Panel1 or TransparentBack in InGame, are
			// marked, since they stay active.
			if (go.transform.localScale.x == 0f && go.transform.localScale.y == 0f)
				shown.Append(" scale=0");
			// Objects that show none of these things print no line.
			if (shown.Length > 0)
				Console.WriteLine(path + shown);
		}
	}
}
