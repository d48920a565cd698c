// Runs the player the way the program does (scene builders, frame loop) and keeps what it printed.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
	public readonly List<string> Lines = new List<string>();
	public readonly string DataDir;

	public Play(Dictionary<string, object> prefs = null)
	{
		DataDir = Path.Combine(Path.GetTempPath(), "gametest-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataDir);
		if (prefs != null)
			File.WriteAllLines(Path.Combine(DataDir, "PlayerPrefs.txt"), prefs.Select(p =>
				p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Value));
	}

	// Runs a scene with the given input steps (the README's --input format); returns this for chaining.
	// assets: Application.dataPath (default: the repo's Assets; give a copy when the run saves files).
	public Play Run(string scene, string input = "", int frames = 600, int seed = 1, string assets = null)
	{
		Lines.Clear();
		var run = new Runner { Scene = scene, Input = input, Frames = frames, Seed = seed, DataDir = DataDir, AssetsDir = assets };
		run.Output = Lines.Add;
		run.Run();
		return this;
	}

	// Loads a scene through the player's builder without running frames, for tests that call into the scene.
	// assets as in Run (the repo's Assets unless given, so a temp copy of one test does not carry over to the next).
	public Play Load(string scene, int seed = 1, string assets = null)
	{
		new Runner { Scene = scene, Seed = seed, DataDir = DataDir, AssetsDir = assets, Output = Lines.Add }.Load();
		return this;
	}

	// A temp copy of the Assets folder, for runs that save files or put their own data files in.
	public static string AssetsCopy()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gametest-assets-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		foreach (string f in Directory.GetFiles(Runner.FindAssets())) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
		return dir;
	}

	public Play Step(int frames, params string[] held)
	{
		Engine.SetHeld(held);
		for (int i = 0; i < frames; i++) Engine.Step();
		Engine.SetHeld(new string[0]);
		return this;
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	// Every "pref KEY=VALUE" write during the run, in order.
	public List<string> Writes(string key)
	{
		return Lines.Select(l => l.Split(new[] { ' ' }, 2)).Where(p => p.Length == 2 && p[1].StartsWith("pref " + key + "="))
			.Select(p => p[1].Substring(6 + key.Length)).ToList();
	}

	// The value at the end of the run (the final listing).
	public string Pref(string key)
	{
		var l = Lines.LastOrDefault(x => x.StartsWith("pref " + key + "="));
		return l == null ? null : l.Substring(6 + key.Length);
	}

	public int Count(string objectName)
	{
		var l = Lines.FirstOrDefault(x => x.StartsWith("object " + objectName + " "));
		return l == null ? 0 : int.Parse(l.Substring(l.LastIndexOf(' ') + 1));
	}

	public bool Quit { get { return Lines.Any(l => l.EndsWith(" quit") && char.IsDigit(l[0])); } }

	public bool Has(string text) { return Lines.Any(l => l.Contains(text)); }

	public IEnumerable<string> LoadedScenes() { return Lines.Where(l => l.Contains(" scene ")).Select(l => l.Substring(l.IndexOf(" scene ") + 7)); }
}
