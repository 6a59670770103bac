// Replacement for the NGUI library the scripts use: UILabel, UISprite, UIAtlas, UISpriteAnimation,
// TweenPosition, UILocalize, Localization and UIButtonMessage, with the members the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UIAtlas : Object
{
	public List<string> spriteNames = new List<string>();
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
	public UIAtlas atlas;
	public Color color = new Color(1f, 1f, 1f, 1f);

	/// <summary>Sizes the widget to its sprite; sprites carry no size here.</summary>
	public void MakePixelPerfect() { }
}

/// <summary>Steps the sprite through the atlas names that start with namePrefix, in name order; without loop it stays on the last.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = string.Empty;
	public bool loop = true;
	string builtPrefix;
	List<string> names;
	int index;
	float delta;
	bool active;

	void Update()
	{
		UISprite sprite = GetComponent<UISprite>();
		if (names == null || builtPrefix != namePrefix)
		{
			builtPrefix = namePrefix;
			names = sprite.atlas == null ? new List<string>() : sprite.atlas.spriteNames.Where(n => n.StartsWith(namePrefix, StringComparison.Ordinal)).OrderBy(n => n, StringComparer.Ordinal).ToList();
			index = 0;
			delta = 0f;
			active = true;
			if (names.Count > 1)
				sprite.spriteName = names[0];
			return;
		}
		if (!active || names.Count < 2 || framesPerSecond <= 0)
			return;
		delta += Time.deltaTime;
		while (active && delta >= 1f / framesPerSecond)
		{
			delta -= 1f / framesPerSecond;
			if (index + 1 < names.Count)
				index++;
			else if (loop)
				index = 0;
			else
				active = false;
			sprite.spriteName = names[index];
		}
	}
}

/// <summary>Moves its object's local position from `from` to `to` over `duration` seconds once played.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;
	bool playing;

	public void Reset()
	{
		factor = 0f;
		transform.localPosition = from;
	}

	public void Play(bool forward)
	{
		playing = true;
		enabled = true;
	}

	void Update()
	{
		if (!playing)
			return;
		factor = Mathf.Min(1f, factor + Time.deltaTime / duration);
		transform.localPosition = from + (to - from) * factor;
		if (factor >= 1f)
		{
			playing = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, null);
		}
	}
}

/// <summary>The loaded language's lines, `Key = Value` in a text asset named after the language.</summary>
public class Localization
{
	static Localization current;
	string language;
	readonly Dictionary<string, string> values = new Dictionary<string, string>();

	public static Localization instance { get { return current ?? (current = new Localization()); } }

	public string currentLanguage
	{
		get { return language; }
		set
		{
			language = value;
			values.Clear();
			TextAsset asset = Resources.Load<TextAsset>(value);
			foreach (string line in asset.text.Split('\n').Where(l => l.Contains("=")))
				values[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
		}
	}

	public string Get(string key) { return values.TryGetValue(key, out string value) ? value : key; }
}

public class UILocalize : MonoBehaviour
{
	public string key;

	public void Localize() { GetComponent<UILabel>().text = Localization.instance.Get(key); }
}

/// <summary>On a click, sends functionName to target, as a scene wires an NGUI button.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() { target.SendMessage(functionName); }
}
