// Stand-in for UnityEngine's static services: Application (scenes, platform, paths), Resources
// (files under Resources.Root), TextAsset, PlayerPrefs (a file under persistentDataPath), Debug
// (to the console), SystemInfo, Screen and Input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-stub", "persistent");

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		/// <summary>Settable; the folder is created when read.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(_persistentDataPath); return _persistentDataPath; }
			set => _persistentDataPath = value;
		}

		/// <summary>Scene builders by level name, run by LoadLevel.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Destroys the objects not marked DontDestroyOnLoad, then runs Scenes[name] (at the end of the frame when called inside one).</summary>
		public static void LoadLevel(string name) => PlayerLoop.LoadLevel(name);

		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

		/// <summary>No page holds the player here: the call is logged.</summary>
		public static void ExternalCall(string functionName, params object[] args) => Debug.Log("Application.ExternalCall: " + functionName + "(" + string.Join(", ", args) + ")");
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; }
		public string text => new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true).ReadToEnd();
		public TextAsset(byte[] bytes) { this.bytes = bytes; }
		public override string ToString() => text;
	}

	public static class Resources
	{
		/// <summary>Folder that plays Unity's Resources folder.</summary>
		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		/// <summary>
		/// "&lt;path&gt;.prefab" gives a template GameObject (not in the scene) named after the file, with the
		/// component types its lines name; a line "field: Type, Type" adds a child named field with those
		/// components and sets the root components' field of that name to it ("a/b: Type" a child b of
		/// the child a); "Type name=value" also sets the named field of that component, a GameObject or
		/// component field to the object at a path from the root ("." the root); any other "&lt;path&gt;.*"
		/// file gives a TextAsset (or a blank asset of the asked type, e.g. Texture2D, AudioClip). Missing:
		/// null. Names ignore case.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			var files = Find(path);
			if (files.Length == 0) return null;
			var name = Path.GetFileName(path);
			var prefab = files.FirstOrDefault(f => f.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase));
			if (prefab != null && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
			{
				var go = new GameObject(name, false);
				var values = new List<(Component, string)>();
				foreach (var line in File.ReadAllLines(prefab).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
				{
					int colon = line.IndexOf(':');
					var target = go;
					if (colon > 0)
						foreach (var part in line.Substring(0, colon).Split('/').Select(x => x.Trim()))
						{
							var child = target.transform.FindChild(part);
							if (child == null)
							{
								child = new GameObject(part, false).transform;
								child.SetParentRaw(target.transform);
							}
							target = child.gameObject;
						}
					foreach (var words in line.Substring(colon + 1).Split(',').Select(x => x.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).Where(x => x.Length > 0))
					{
						if (words[0] == "GameObject") continue;
						var t = FindType(words[0]);
						if (t == null) { Debug.LogWarning("Prefab " + path + ": unknown component type " + words[0]); continue; }
						var c = target.GetComponent(t) ?? target.AddComponent(t);
						values.AddRange(words.Skip(1).Select(w => (c, w)));
					}
					if (target != go) Wire(go, target);
				}
				foreach (var (c, value) in values) Set(go, path, c, value);
				return type == typeof(Object) || type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
			}
			var file = files.FirstOrDefault(f => !f.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase));
			if (file == null) return null;
			if (type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(file)) { name = name };
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
			if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
			var asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}

		const System.Reflection.BindingFlags Fields = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;

		// Sets the root components' fields named after the child to the child (GameObject) or its component.
		static void Wire(GameObject root, GameObject child)
		{
			foreach (var c in root.components)
				for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				{
					var f = t.GetField(child.name, Fields);
					if (f == null) continue;
					object v = f.FieldType == typeof(GameObject) ? child : (object)child.GetComponent(f.FieldType);
					if (v != null) f.SetValue(c, v);
				}
		}

		// "name=value": the component's field of that name; an object field takes the object at the path from the root.
		static void Set(GameObject root, string path, Component c, string assignment)
		{
			int eq = assignment.IndexOf('=');
			var fieldName = eq > 0 ? assignment.Substring(0, eq) : assignment;
			System.Reflection.FieldInfo f = null;
			for (var t = c.GetType(); f == null && t != null && t != typeof(Component); t = t.BaseType) f = t.GetField(fieldName, Fields);
			if (eq <= 0 || f == null) { Debug.LogWarning("Prefab " + path + ": no field " + assignment + " on " + c.GetType().Name); return; }
			var value = assignment.Substring(eq + 1);
			if (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType))
			{
				var o = value == "." ? root : root.transform.FindChild(value)?.gameObject;
				f.SetValue(c, o == null || f.FieldType == typeof(GameObject) ? o : (object)o.GetComponent(f.FieldType));
			}
			else f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
		}

		static readonly string[] textFirst = { ".xml", ".txt", ".json", ".csv", ".bytes" };

		static string[] Find(string path)
		{
			var dir = Root;
			var parts = path.Split('/', '\\');
			foreach (var part in parts.Take(parts.Length - 1))
			{
				dir = Directory.Exists(dir) ? Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase)) : null;
				if (dir == null) return new string[0];
			}
			if (!Directory.Exists(dir)) return new string[0];
			return Directory.GetFiles(dir)
				.Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase))
				.OrderBy(f => { int i = Array.IndexOf(textFirst, Path.GetExtension(f).ToLowerInvariant()); return i < 0 ? 99 : i; })
				.ThenBy(f => f, StringComparer.Ordinal).ToArray();
		}

		internal static Type FindType(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}

	/// <summary>Kept in persistentDataPath/playerprefs.json; loaded on first use, written on every change and on Save.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> cache;
		static string cachePath;

		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (cache == null || cachePath != FilePath)
				{
					cachePath = FilePath;
					cache = File.Exists(cachePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(cachePath))
						: new Dictionary<string, string>();
				}
				return cache;
			}
		}

		// Values are stored with a type prefix: "i:", "f:" or "s:".
		static string Get(string key, string kind) => Prefs.TryGetValue(key, out var v) && v.StartsWith(kind) ? v.Substring(2) : null;
		static void Set(string key, string kind, string value) { Prefs[key] = kind + value; Save(); }

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Get(key, "i:") is string s ? int.Parse(s) : defaultValue;
		public static void SetInt(string key, int value) => Set(key, "i:", value.ToString());
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Get(key, "f:") is string s ? float.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		public static void SetFloat(string key, float value) => Set(key, "f:", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, "s:") ?? defaultValue;
		public static void SetString(string key, string value) => Set(key, "s:", value);
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
		public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
	}

	public static class Debug
	{
		public static void Log(object message) => Write("Log", message);
		public static void Log(object message, Object context) => Write("Log", message);
		public static void LogWarning(object message) => Write("Warning", message);
		public static void LogWarning(object message, Object context) => Write("Warning", message);
		public static void LogError(object message) => Write("Error", message);
		public static void LogError(object message, Object context) => Write("Error", message);
		public static void LogException(Exception exception) => Write("Exception", exception);
		public static void LogFormat(string format, params object[] args) => Write("Log", string.Format(format, args));
		public static void LogWarningFormat(string format, params object[] args) => Write("Warning", string.Format(format, args));
		public static void LogErrorFormat(string format, params object[] args) => Write("Error", string.Format(format, args));
		/// <summary>Pauses the editor in Unity; here it only logs.</summary>
		public static void Break() => Write("Break", "Debug.Break()");

		static void Write(string kind, object message) => Console.WriteLine("[" + kind + "] " + message);
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = "Stand-in PC";
		public static string operatingSystem { get; set; } = System.Runtime.InteropServices.RuntimeInformation.OSDescription;
		public static string graphicsDeviceVersion { get; set; } = "None";
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	/// <summary>No input device: no button is ever released; mousePosition is settable.</summary>
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButtonUp(int button) => false;
	}
}
