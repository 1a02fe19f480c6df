using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the part of Unity's player: points Resources at src/Resources, builds LoadingScene (a
/// GameObject with GameLoader) and runs frames until the loader is done or a frame limit.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Resources.Root = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "Resources");
		Application.Scenes["LoadingScene"] = () => new GameObject("Loader").AddComponent<GameLoader>();
		Application.LoadLevel("LoadingScene");
		int frames = PlayerLoop.RunUntil(() => GameLoader.Done, 20000);
		Console.WriteLine(GameLoader.Done ? "loaded in {0} frames" : "not loaded after {0} frames", frames);
		return GameLoader.Done ? 0 : 1;
	}
}
