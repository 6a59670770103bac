using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host in a fresh data folder and runs typed commands, returning what they print.</summary>
public class Game
{
	public readonly string Data = Path.Combine(Path.GetTempPath(), "vikings-" + Guid.NewGuid().ToString("N"));

	public string Start(params string[] args)
	{
		return Capture(() => Host.Start(new[] { "--data", Data }.Concat(args).ToArray()));
	}

	public string Run(params string[] commands)
	{
		return Capture(() => { foreach (string command in commands) Host.Run(command); });
	}

	static string Capture(Action action)
	{
		TextWriter original = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(original);
		}
		return output.ToString();
	}

	/// <summary>Writes PlayerPrefs lines into the data folder before the game starts.</summary>
	public void Prefs(string lines)
	{
		Directory.CreateDirectory(Data);
		File.WriteAllText(Path.Combine(Data, "PlayerPrefs.txt"), lines);
	}

	/// <summary>Writes a save file with each level's state.</summary>
	public void Save(Func<int, string> state)
	{
		Directory.CreateDirectory(Data);
		File.WriteAllText(Path.Combine(Data, "viking_levelState.xml"), "<questions>" + string.Concat(Enumerable.Range(1, 45).Select(n => "<l>" + state(n) + "</l>")) + "</questions>");
	}

	public static VikingManager Manager { get { return Find<VikingManager>("Main"); } }

	public static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

	public static string Board() { return string.Join("\n", Host.BoardRows()); }
}
