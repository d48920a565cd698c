// The scene builders: each static method marked [Scene("name")] does the engine's part of loading that scene.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class SceneAttribute : Attribute
{
	public readonly string Name;
	public SceneAttribute(string name) { Name = name; }
}

public static class Scenes
{
	public static void RegisterAll()
	{
		foreach (var m in typeof(Scenes).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			foreach (SceneAttribute a in m.GetCustomAttributes(typeof(SceneAttribute), false))
			{
				var method = m;
				Engine.RegisterScene(a.Name, () => method.Invoke(null, null));
			}
	}
}
