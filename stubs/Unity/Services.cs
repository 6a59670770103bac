// Stand-in for UnityEngine's services and plain components: Time, Input, Screen, Camera,
// Application, PlayerPrefs (a file under persistentDataPath), Debug (prints to the console),
// Resources (prefabs the host registers, text files from Resources/, blank placeholders for art
// and sound), and the silent or recording components AudioSource, Animator (with animation
// events), BoxCollider.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public enum KeyCode { None, A }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;
		public static Touch[] touches = new Touch[0];
		/// <summary>Keys pressed down during this frame; the host sets them, the frame clears them.</summary>
		public static readonly List<KeyCode> keysDown = new List<KeyCode>();

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		internal static void EndFrame()
		{
			keysDown.Clear();
			touches = touches.Where(t => t.phase != TouchPhase.Ended).ToArray();
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 160f;
	}

	/// <summary>An orthographic camera: orthographicSize is half the screen's height in world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;

		public static Camera[] allCameras { get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToArray(); } }

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 eye = transform.position;
			return new Vector3((world.x - eye.x) / (orthographicSize * aspect) * Screen.width / 2f + Screen.width / 2f, (world.y - eye.y) / orthographicSize * Screen.height / 2f + Screen.height / 2f, world.z - eye.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (screen.x - Screen.width / 2f) / (Screen.width / 2f) * orthographicSize * aspect, eye.y + (screen.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, eye.z + screen.z);
		}
	}

	public enum SystemLanguage { English, Turkish }

	public static class Application
	{
		public static string persistentDataPath = Path.GetFullPath("data");
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName = string.Empty;

		/// <summary>Loads the scene at the end of the frame, through the builder the host registered.</summary>
		public static void LoadLevel(string name) { Engine.sceneToLoad = name; }

		public static void OpenURL(string url) { Console.WriteLine("url: " + url); }
	}

	/// <summary>Preferences kept as KEY=VALUE lines in the file PlayerPrefs.txt under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		public static IDictionary<string, string> All
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains("=")))
							values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return All.TryGetValue(key, out string text) && int.TryParse(text, out int value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return All.TryGetValue(key, out string text) ? text : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			All[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>A blank placeholder sprite of one pixel.</summary>
	public class Sprite : Object
	{
		public float pixelsPerUnit = 100f;
		public Bounds bounds = new Bounds(Vector3.zero, new Vector3(0.01f, 0.01f, 0f));
	}

	public class AudioClip : Object { }

	public static class Resources
	{
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

		/// <summary>Registers a prefab: the object leaves the scene and is only copied by Instantiate.</summary>
		public static void Register(GameObject prefab)
		{
			foreach (GameObject go in Engine.objects.Where(o => o == prefab || IsUnder(o.transform, prefab.transform)).ToList())
			{
				go.isPrefab = true;
				Engine.objects.Remove(go);
				Engine.pending.RemoveAll(c => c.gameObject == go);
			}
			registered[prefab.name] = prefab;
		}

		static bool IsUnder(Transform t, Transform root)
		{
			return t.parent != null && (t.parent == root || IsUnder(t.parent, root));
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			if (registered.TryGetValue(path, out Object found) && type.IsInstanceOfType(found))
				return found;
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), Path.GetFileName(path) + ".*").FirstOrDefault();
				return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			Object placeholder = (Object)Activator.CreateInstance(type);
			placeholder.name = path;
			return placeholder;
		}
	}

	/// <summary>Silent: Play records the clip it was asked to play.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public List<string> played = new List<string>();
		public bool isPlaying { get { return false; } }
		public void Play() { played.Add(clip == null ? "" : clip.name); }
	}

	/// <summary>Records the state it was asked to play; an event registered for a state is sent to
	/// its object once the event's time has passed after Play, as a clip's animation event.</summary>
	public class Animator : Behaviour
	{
		public string state;
		readonly Dictionary<string, KeyValuePair<float, string>> events = new Dictionary<string, KeyValuePair<float, string>>();
		float playedAt;
		bool fired;

		public void Play(string stateName)
		{
			state = stateName;
			playedAt = Time.time;
			fired = false;
		}

		/// <summary>Registers the method an animation event of the state's clip calls, at that time into the clip.</summary>
		public void AddEvent(string stateName, float time, string functionName)
		{
			events[stateName] = new KeyValuePair<float, string>(time, functionName);
		}

		void Update()
		{
			if (!fired && state != null && events.TryGetValue(state, out KeyValuePair<float, string> e) && Time.time - playedAt >= e.Key - 0.0001f)
			{
				fired = true;
				gameObject.SendMessage(e.Value);
			}
		}
	}

	public class BoxCollider : Behaviour { }
}
