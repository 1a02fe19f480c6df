using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Commons;
using Commons.Injector;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// Boots the program as the host does: the stand-in server on a free port, Resources at the
	/// shipped src/Resources, LoadingScene with GameLoader, frames until the loader is done. Once per run.
	/// </summary>
	public static class Boot
	{
		static Process server;
		public static string ServerUrl { get; private set; }

		public static Context Context()
		{
			if (!GameLoader.Done)
			{
				StartServer();
				// The game's Http blocks a pool thread per request; tests that run game time fast
				// (Upsight's 30 s keep-alive every other frame) must not starve the pool.
				System.Threading.ThreadPool.SetMinThreads(64, 64);
				Resources.Root = Path.Combine(AppContext.BaseDirectory, "Resources");
				Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Process.GetCurrentProcess().Id);
				Config.Instance.Set("server.url", ServerUrl);
				Config.Instance.Set("google.url", ServerUrl);
				Application.Scenes["LoadingScene"] = () => new GameObject("Loader").AddComponent<GameLoader>();
				Application.LoadLevel("LoadingScene");
				PlayerLoop.RunUntil(() => GameLoader.Done, 60000);
				if (!GameLoader.Done) throw new Exception("the loader did not finish");
			}
			return Commons.Injector.Context.Instance;
		}

		public static T Get<T>(string id)
		{
			return Context().GetObject<T>(id);
		}

		/// <summary>Runs frames until done (or the limit), so coroutines and HTTP replies arrive.</summary>
		public static bool RunUntil(Func<bool> done, int maxFrames = 3000)
		{
			PlayerLoop.RunUntil(done, maxFrames);
			return done();
		}

		public static void StartServer()
		{
			if (server != null) return;
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			string dir = AppContext.BaseDirectory;
			while (!Directory.Exists(Path.Combine(dir, "stubs", "Server"))) dir = Path.GetDirectoryName(dir);
			string dll = Path.Combine(dir, "stubs", "Server", "bin", "Debug", "net10.0", "Server.dll");
			server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port) { RedirectStandardOutput = true, UseShellExecute = false });
			server.StandardOutput.ReadLine();
			AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { server.Kill(); } catch { } };
			ServerUrl = "http://127.0.0.1:" + port;
		}
	}
}
