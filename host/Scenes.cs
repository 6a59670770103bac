// The scenes and prefabs the scripts look up by name, with the field values the inspector holds.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The two builders run later through Engine.LoadScene. Prefabs are made once here, before any
	/// scene is loaded.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Dashboard", Dashboard);
		Engine.RegisterScene("InGame", InGame);
		RegisterPrefabs();
	}

	/// <summary>
	/// The constructor adds the object to Engine.objects at once, and x and y set its local
	/// position.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	/// <summary>
	/// set runs right after AddComponent, before any frame, so inspector-style fields are filled
	/// before Awake runs in the next Engine.Frame.
	/// </summary>
	static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T component = go.AddComponent<T>();
		set?.Invoke(component);
		return component;
	}

	static GameObject Label(string name, Transform parent, string text = "")
	{
		GameObject go = Make(name, parent);
		Add<UILabel>(go, l => l.text = text);
		return go;
	}

	static GameObject Sprite(string name, Transform parent, string spriteName)
	{
		GameObject go = Make(name, parent);
		Add<UISprite>(go, s => s.spriteName = spriteName);
		return go;
	}

	/// <summary>
	/// The sprite takes the object's own name. The collider comes before the script, and set may be
	/// null, as for Home.
	/// </summary>
	static GameObject NguiButton<T>(string name, Transform parent, Action<T> set) where T : Component
	{
		GameObject go = Sprite(name, parent, name);
		Add<BoxCollider>(go);
		Add(go, set);
		return go;
	}

	static TextAsset Asset(string name) { return Resources.Load<TextAsset>(name); }

	static GameObject UiText(string name, Transform parent, string text = "")
	{
		GameObject go = Make(name, parent);
		Add<Text>(go, t => t.text = text);
		return go;
	}

	/// <summary>
	/// Host's click command invokes this listener only while the Button is interactable.
	/// </summary>
	static GameObject UiButton(GameObject go, Action onClick)
	{
		Add<Button>(go, b => b.onClick.AddListener(onClick));
		return go;
	}

	static void Dashboard()
	{
		Add<Camera>(Make("Camera")).transform.localPosition = new Vector3(0f, 0f, -10f);
		Add<BannerAds>(Make("Background"));
		GameObject levels = Make("LevelSelect");
		ScrollLevel scroll = Add<ScrollLevel>(levels, s =>
		{
			s.GameAsset = Asset("VikingLevels");
			s.SaveVikingAsset = Asset("VikingSave");
		});
		Add<SetCamera>(levels);
		Add<Notification>(levels);
		GameObject page = Make("LevelPage", Make("LevelPages").transform);
		StartLevel first = null;
		// Nine levels form a 3x3 grid 200 units apart. Level 5 gives (4 % 3) * 200 = 200 and -(4)
		// / 3 * 200 = -200.
		for (int i = 1; i <= 9; i++)
		{
			GameObject level = Make("Level_" + i, page.transform, (i - 1) % 3 * 200f, -(i - 1) / 3 * 200f);
			GameObject back = Make("Back", level.transform);
			StartLevel start = Add<StartLevel>(back);
			// first keeps level 1's StartLevel. The PlayPreviousPopup Close button below needs it,
			// so the loop must come first.
			first = first ?? start;
			UiButton(back, start.start);
			foreach (string image in new[] { "LockTrans", "Lock", "Star_1", "Star_2", "Star_3", "StarBack_1", "StarBack_2", "StarBack_3" })
				Add<Image>(Make(image, level.transform));
			UiText("Number", level.transform, i.ToString());
		}
		UiButton(Make("PreviousLevels"), scroll.previousLevelTable);
		UiButton(Make("NextLevels"), scroll.nextLevelTable);

		GameObject popup = Make("AdsPopup");
		OpenAds ads = Add<OpenAds>(popup);
		Add<Animator>(popup, a => a.enabled = false);
		Add<AudioSource>(popup);
		// AdsSlot sits at the root, not under AdsPopup, so it stays clickable whatever the popup's
		// state.
		GameObject slot = Make("AdsSlot", null, -520f, -55f);
		Add<Image>(slot);
		UiButton(slot, () => ads.openPopup(1));
		GameObject download = Make("Download", popup.transform);
		DownloadButton downloadButton = Add<DownloadButton>(download);
		UiButton(download, () => downloadButton.openApplication(1));
		UiText("Text", download.transform);
		foreach (string text in new[] { "Content", "FBText", "GameText", "NoAdText" })
			UiText(text, popup.transform);
		GameObject close = Make("Back", popup.transform);
		Add<AudioSource>(close);
		UiButton(close, ads.closePopup);

		GameObject previous = Make("PlayPreviousPopup");
		Add<Animator>(previous, a => a.enabled = false);
		UiText("Message", previous.transform);
		UiButton(Make("Close", previous.transform), first.closePlayPreviousPopup);

		// The name "Panel 1" holds a space; Host joins it back from the rest of the line. Every
		// transform here is a RectTransform, so the casts hold.
		GameObject view = Make("Panel 1", Make("Canvas").transform);
		((RectTransform)view.transform).sizeDelta = new Vector2(600f, 300f);
		GameObject content = Make("GameButtons", view.transform);
		for (int i = 0; i < 10; i++)
		{
			// Ten slides are built but only the first eight are active, matching itemCount 8 on
			// both scripts below.
			RectTransform slide = (RectTransform)Make("SlidePanel_" + i, content.transform).transform;
			slide.anchorMin = slide.pivot = new Vector2(0f, 0.5f);
			slide.sizeDelta = new Vector2(200f, 300f);
			Add<Button>(slide.gameObject);
			Add<ButtonScrollEffect>(slide.gameObject, e => e.effectDepth = 300f);
			Add<BoxCollider>(Make("SlidePanel", slide));
			slide.gameObject.SetActive(i < 8);
		}
		Add<ButtonInitizialize>(content, b =>
		{
			b.itemCount = 8;
			b.spaceBetween = 20f;
			b.buttonWidth = 200f;
			b.targetH = 300f;
			// Find runs while the scene is being built and sees SlidePanel_0 only because the loop
			// above made it active.
			b.item = GameObject.Find("SlidePanel_0");
			b.offsetObject = view;
			b.objectName = "SlidePanel";
		});
		ScrollRect scrollRect = Add<ScrollRect>(view, r => r.content = (RectTransform)content.transform);
		// The snapper gets the ScrollRect made just above; its itemCount has to match the eight
		// active slides.
		Add<DragSnapper>(view, d =>
		{
			d.scrollRect = scrollRect;
			d.direction = SnapDirection.Horizontal;
			d.itemCount = 8;
			d.speed = 2f;
		});

		GameObject anim = Make("Anim", Make("BackgroundAnims").transform);
		// Both animation scripts share the same text asset on the same object.
		Add<AnimatedObject>(anim, a => a.asset = Asset("BackgroundAnim"));
		Add<Animated3DObject>(anim, a => a.asset = Asset("BackgroundAnim"));
		foreach (string light in new[] { "RedLight", "GreenLight", "PrinterLight" })
			Add<AnimLightScript>(Sprite(light, null, light), l => l.lightName = light);
		Add<UILocalize>(Label("AnimLoading", null), l => l.key = "LoadingWithoutPoint");
		Add<AnimationEvents>(Make("AnimationEvents"));
		NguiButton<OpenURL>("Contact", null, o =>
		{
			o.URL_TR = "http://www.example.com/tr";
			o.URL_EN = "http://www.example.com/en";
			o.email = "info@example.com";
		});
		GameObject log = Make("LogToServer");
		Add<LogToServer>(log, l => l.fileNameLog = "log");
		// The button targets its own object, so a press calls LogManual on LogToServer beside it.
		Add<UIButtonMessage>(log, b => { b.target = log; b.functionName = "LogManual"; });
		Label("LogLabel", Make("LogDate").transform);
	}

	static void InGame()
	{
		Add<Camera>(Make("Camera")).transform.localPosition = new Vector3(0f, 0f, -10f);
		GameObject main = Make("Main");
		// The manager's assets and file names are set before Awake, as the inspector would have
		// them.
		Add<VikingManager>(main, m =>
		{
			m.GameAsset = Asset("VikingLevels");
			m.SaveVikingAsset = Asset("VikingSave");
			m.LogAsset = Asset("Log");
			m.fileName = "viking_levelState";
			m.fileNameLog = "log";
		});
		Add<ChooseLevelViking>(main);
		// The panel is scaled down to 0.0025, so its children's coordinates are in that small
		// world scale.
		GameObject panel = Make("Panel", null, -0.29f, -0.125f);
		panel.transform.localScale = new Vector3(0.0025f, 0.0025f, 1f);
		Label("Level", null);
		Label("Time", null);
		Label("Info", null);
		GameObject manager = Make("Manager");
		Add<InterstitialAds>(manager);
		Add<BannerAds>(manager);
		Add<AudioSource>(Make("Background"));
		// TransparentBack starts invisible through a zero scale rather than being inactive, so
		// Find still reaches it.
		Sprite("TransparentBack", null, "TransparentBack").transform.localScale = Vector3.zero;

		GameObject popup = Make("FinishPopup");
		Add<Animator>(popup, a =>
		{
			a.enabled = false;
			a.AddEvent("FinishPopup", 1f, "startStarAnimation");
		});
		Add<FinishPopupEndEvent>(popup);
		for (int i = 1; i <= 3; i++)
			Add<Animator>(Sprite("Star_" + i, popup.transform, "Star"), a => a.enabled = false);
		Label("FinishTime", popup.transform);
		Label("Move", popup.transform);
		Label("Point", popup.transform);
		Label("FinishTimeLabel", popup.transform, "SÜRE");
		Label("MoveLabel", popup.transform, "HAMLE");
		Label("PointLabel", popup.transform, "PUAN");
		// The VikingButton scripts differ only by their type string. Next instead sends
		// levelFinished to the manager on Main.
		NguiButton<VikingButton>("RestartPopup", popup.transform, b => b.type = "restartPopup");
		NguiButton<ReturnHome>("Home", popup.transform, null);
		NguiButton<UIButtonMessage>("Next", popup.transform, b => { b.target = main; b.functionName = "levelFinished"; });
		NguiButton<VikingButton>("Restart", null, b => b.type = "restart");
		NguiButton<VikingButton>("Skip", null, b => b.type = "skip");

		GameObject panel1 = Make("Panel1");
		// Panel1 starts at zero scale, and its LevelPanel tween runs from 720 below to the origin
		// once enabled.
		panel1.transform.localScale = Vector3.zero;
		GameObject levelPanel = Make("LevelPanel", panel1.transform);
		Add<TweenPosition>(levelPanel, t => { t.from = new Vector3(0f, -720f, 0f); t.to = Vector3.zero; t.enabled = false; });
		// Sixteen level buttons form a 4x4 grid 150 apart. Button 6 sits at x 150 and y -150.
		for (int i = 1; i <= 16; i++)
		{
			GameObject button = Make("LevelButton" + i, levelPanel.transform, (i - 1) % 4 * 150f, -(i - 1) / 4 * 150f);
			GameObject stars = Make("Stars", button.transform);
			for (int s = 1; s <= 3; s++)
				Sprite("Star" + s, stars.transform, "Empty_Star_Icon");
			Sprite("LevelState", button.transform, "Lock");
			Label("LevelLabel", button.transform, i.ToString());
			Sprite("Bg", button.transform, "Unactive");
		}
		NguiButton<NavigateLevelsViking>("Left", levelPanel.transform, n => n.action = "left");
		NguiButton<NavigateLevelsViking>("Right", levelPanel.transform, n => n.action = "right");

		GameObject panel2 = Make("Panel2");
		panel2.transform.localScale = Vector3.zero;
		GameObject mainPanel = Make("MainPanel", panel2.transform);
		Add<TweenPosition>(mainPanel, t => { t.from = new Vector3(0f, -720f, 0f); t.to = Vector3.zero; t.enabled = false; });
		NguiButton<VikingButton>("MenuButton", mainPanel.transform, b => b.type = "MenuButton");
		NguiButton<VikingButton>("NextLevelButton", mainPanel.transform, b => b.type = "nextLevelButton");
	}

	static void RegisterPrefabs()
	{
		Resources.Register(Add<VikingSpot>(Make("Spot")).gameObject);

		GameObject viking = Make("Viking");
		viking.tag = "Viking";
		Add<Viking>(viking);
		Add<AudioSource>(viking);
		Sprite("Circle", viking.transform, "Circle");
		GameObject animation = Sprite("Animation", viking.transform, "viking20001");
		UIAtlas atlas = new UIAtlas();
		// The atlas lists "dusme0001" to "dusme0008", then 31 names with a four-digit suffix such
		// as "yukselme0007", then "viking20001", the animation sprite's starting name.
		atlas.spriteNames.AddRange(Enumerable.Range(1, 8).Select(i => "dusme000" + i));
		atlas.spriteNames.AddRange(Enumerable.Range(1, 31).Select(i => "yukselme" + i.ToString("0000")));
		atlas.spriteNames.Add("viking20001");
		animation.GetComponent<UISprite>().atlas = atlas;
		Add<UISpriteAnimation>(animation, a => a.namePrefix = "viking2");
		Add<VikingPressed>(animation);
		Add<BoxCollider>(animation);
		Add<AnimateViking>(animation);
		Resources.Register(viking);

		// Four kinds times two capacities give eight prefabs, BoatHL1 to BoatVD2. Each has both
		// Seat1 and Seat2 children whatever its capacity.
		foreach (string kind in new[] { "HL", "HR", "VU", "VD" })
			for (int capacity = 1; capacity <= 2; capacity++)
			{
				GameObject boat = Make("Boat" + kind + capacity);
				boat.tag = "Boat";
				Add<Boat>(boat);
				Add<AudioSource>(boat);
				Make("Seat1", boat.transform);
				Make("Seat2", boat.transform);
				Resources.Register(boat);
			}
	}
}
