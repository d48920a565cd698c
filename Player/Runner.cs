// Runs one play of the game: loads a scene through its builder, feeds the input steps frame by frame,
// prints the engine's output lines with the frame number, and at the end the active objects and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class Runner
{
	public string Scene = "title";
	public int Frames = 3600;
	public string Input = "";
	public int Seed = 1;
	public string DataDir = "PlayerData";
	public string AssetsDir;
	public Action<string> Output = s => { };

	public int Run()
	{
		Load();
		foreach (var step in Steps())
		{
			if (Engine.QuitRequested || Engine.Frame >= Frames) break;
			step();
		}
		while (!Engine.QuitRequested && Engine.Frame < Frames) Frame();
		Engine.Shutdown();
		Engine.Output = null;

		Output("end " + Engine.SceneName + " frame " + Engine.Frame);
		foreach (var g in Engine.Objects().Where(o => o.activeInHierarchy).GroupBy(o => o.name).OrderBy(g => g.Key, StringComparer.Ordinal))
			Output("object " + g.Key + " " + g.Count());
		foreach (var p in Engine.Prefs())
			Output("pref " + p.Key + "=" + p.Value);
		return 0;
	}

	// Sets the engine up for the run and loads the scene, before its first frame.
	public void Load()
	{
		Engine.ClearScenes();
		Scenes.RegisterAll();
		Engine.DataPath = Path.GetFullPath(DataDir);
		Directory.CreateDirectory(Engine.DataPath);
		Engine.AssetsPath = Path.GetFullPath(AssetsDir ?? FindAssets());
		Engine.Seed(Seed);
		Engine.Reset();
		Engine.LoadPrefs();
		Engine.Output = line => Output(Engine.Frame + " " + line);
		Engine.LoadScene(Scene);
	}

	// The project's Assets folder: the one beside Game.csproj above the program's folder.
	public static string FindAssets()
	{
		for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
			if (Directory.Exists(Path.Combine(dir.FullName, "Assets")) && File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
				return Path.Combine(dir.FullName, "Assets");
		return "Assets";
	}

	void Frame(params string[] held)
	{
		Engine.SetHeld(held);
		Engine.Step();
	}

	// wait:N, tap:Name, hold:A+B:N, type:Object:text, toggle:Object, click:Object — comma separated
	IEnumerable<Action> Steps()
	{
		foreach (var raw in Input.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] p = raw.Trim().Split(new[] { ':' }, 3);
			switch (p[0])
			{
				case "wait":
					for (int i = int.Parse(p[1]); i > 0; i--) yield return () => Frame();
					break;
				case "tap":
					yield return () => Frame(p[1]);
					yield return () => Frame();
					break;
				case "hold":
					string[] names = p[1].Split('+');
					for (int i = int.Parse(p[2]); i > 0; i--) yield return () => Frame(names);
					break;
				case "type":
					yield return () => { Event(() => Ui<UnityEngine.UI.InputField>(p[1]).text = p.Length > 2 ? p[2] : ""); Frame(); };
					break;
				case "toggle":
					yield return () => { Event(() => { var t = Ui<UnityEngine.UI.Toggle>(p[1]); t.isOn = !t.isOn; }); Frame(); };
					break;
				case "click":
					yield return () => { Event(() => Ui<UnityEngine.UI.Button>(p[1]).onClick.Invoke()); Frame(); };
					break;
				default:
					throw new ArgumentException("unknown input step " + raw);
			}
		}
	}

	// A UI event: an exception in what it runs is logged and the run goes on, as Unity's event system does.
	static void Event(Action action)
	{
		try { action(); }
		catch (Exception e) { Engine.Output?.Invoke("exception " + e.GetType().Name + ": " + e.Message); }
	}

	static T Ui<T>(string name) where T : Component
	{
		var go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object " + name);
		return go.GetComponent<T>();
	}
}
