using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state, so they run one after another.
[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly)]

static class Helpers
{
	public static readonly string Graph = Path.Combine(AppContext.BaseDirectory, "graph.json");

	/// <summary>
	/// Boots the start as the example does, with empty PlayerPrefs and logged in to the sample Graph file or
	/// not, and loads the scene.
	/// </summary>
	public static void Start(string scene, bool loggedIn = false)
	{
		Environment.SetEnvironmentVariable("FB_GRAPH", loggedIn ? Graph : null);
		PlayerPrefs.values.Clear();
		Scenes.Boot();
		Application.LoadLevel(scene);
	}

	public static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static float Alpha(string name)
	{
		return Scenes.Find(name).GetComponent<Renderer>().material.color.a;
	}

	public static Transform[] Rows(string area)
	{
		return Scenes.Find(area).transform.Cast<Transform>().ToArray();
	}

	/// <summary>
	/// Presses at height fromY, moves to toY and holds there for that long, without releasing.
	/// </summary>
	public static void Hold(float fromY, float toY, float seconds)
	{
		Input.mousePosition = new Vector3(512, fromY, 0);
		Input.mouseHeld = true;
		EngineLoop.Frame();
		Input.mousePosition = new Vector3(512, toY, 0);
		EngineLoop.Run(seconds);
	}

	public static void Release()
	{
		Input.mouseHeld = false;
		EngineLoop.Frame();
	}
}
