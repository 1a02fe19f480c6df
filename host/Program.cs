using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the part of Unity's player: points Resources at src/Resources and runs frames.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Resources.Root = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "Resources");
		int frames = PlayerLoop.RunUntil(() => true, 1);
		Console.WriteLine("ran {0} frame(s)", frames);
		return 0;
	}
}
