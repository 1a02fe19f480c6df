/*
 * Exercises the engine core through the booted context. It covers an XML object graph loaded into
 * its own scope and torn down, definition checks in test mode, weighted loading tasks and the i18n
 * zip download against a one-shot local HTTP listener. It also covers the step sequencer,
 * preferences, native device info, the coroutine runner and event tracking. Tests that need files
 * write them under persistentDataPath/resources, where the context parser and the i18n task read.
 * Shared statics that tests change (GamePrefs, Config, Application.platform, the local properties
 * cache) are put back in finally blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Calnorex.Commons.Settings;
using Commons;
using Commons.Daos.Prefs;
using Commons.Injector;
using Commons.Loading;
using Commons.Loading.Sequencer;
using Commons.Locale;
using Commons.Models.Profiles;
using Commons.Native;
using Commons.Preferences;
using Commons.Services.Events;
using Commons.Services.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>An object for the test context: constructor by value and by ref, properties, init, an event, Dispose.</summary>
	public class CorePart : IDisposable
	{
		public CorePart() { }
		public CorePart(string name) { Name = name; }
		/// <summary>
		/// The constructor a definition reaches with two params: a name by value and another part
		/// by ref.
		/// </summary>
		public CorePart(string name, CorePart link) { Name = name; Link = link; }
		public string Name { get; private set; }
		public CorePart Link { get; private set; }
		public int Number { get; set; }
		public CorePart Other { get; set; }
		public TimerManager Timers { get; set; }
		public List<CorePart> Parts { get; set; }
		public Dictionary<string, CorePart> Named { get; set; }
		public Dictionary<string, Type> Types { get; set; }
		/// <summary>
		/// Set by Init and Dispose, so tests can see that the context called the init-method and
		/// disposed the object when its scope ended.
		/// </summary>
		public bool Inited, Disposed;
		public int Pings;
		public event EventHandler Ping;
		public void Init() { Inited = true; }
		public void OnPing(object sender, EventArgs e) { Pings++; }
		/// <summary>
		/// core.owner's subscription hooks its OnPing to core.clock's Ping, so each raise on clock
		/// adds one to owner.Pings.
		/// </summary>
		public void RaisePing() { Ping(this, EventArgs.Empty); }
		public void Dispose() { Disposed = true; }
	}

	/// <summary>C2 object graph, C3 loading tasks and the i18n download, C4 sequencer, C6 preferences, C7 device info, C8 runner and events.</summary>
	[Collection("engine")]
	public class CoreTests
	{
		/// <summary>
		/// Full type name given as class in every definition below, so the context resolves
		/// CorePart by name.
		/// </summary>
		const string Part = "Game.Tests.CorePart";

		/// <summary>
		/// In the core.test scope, core.a and core.b each take the non-singleton core.part by ref,
		/// and core.made is a non-singleton built with core.clock. core.owner adds a list, two
		/// dictionaries (one of Types by short name), an event subscription and a TimerManager got
		/// from a static factory call.
		/// </summary>
		static readonly string TestContext = @"<objects>
  <object id='core.clock' class='" + Part + @"' scope='core.test' init-method='Init'>
    <constructor><param index='0' type='System.String' value='clock'/></constructor>
    <property name='Number' value='7'/>
  </object>
  <object id='core.part' class='" + Part + @"' scope='core.test' singleton='false'>
    <constructor><param index='0' type='System.String' value='part'/></constructor>
  </object>
  <object id='core.a' class='" + Part + @"' scope='core.test'>
    <constructor><param index='0' type='System.String' value='a'/><param index='1' type='" + Part + @"' ref='core.part'/></constructor>
  </object>
  <object id='core.b' class='" + Part + @"' scope='core.test'>
    <constructor><param index='0' type='System.String' value='b'/><param index='1' type='" + Part + @"' ref='core.part'/></constructor>
  </object>
  <object id='core.made' class='" + Part + @"' scope='core.test' singleton='false' init-method='Init'>
    <constructor><param index='0' type='System.String' value='made'/><param index='1' type='" + Part + @"' ref='core.clock'/></constructor>
  </object>
  <object id='core.owner' class='" + Part + @"' scope='core.test'>
    <constructor><param index='0' type='System.String' value='owner'/></constructor>
    <property name='Other' ref='core.made'/>
    <property name='Timers' ref='core.timers'/>
    <property name='Parts'><list type='" + Part + @"'><ref id='core.clock'/><ref id='core.a'/></list></property>
    <property name='Named'><dictionary type='" + Part + @"'><entry key='b' ref='core.b'/></dictionary></property>
    <property name='Types'><dictionary type='System.Type'><entry key='timers' value='TimerManager'/></dictionary></property>
    <subscription handler='OnPing' args='System.EventArgs'><publisher ref='core.clock' event='Ping'/></subscription>
  </object>
  <object id='core.timers' factory-class='UnityEngine.Object' factory-method='FindObjectOfType' factory-method-generics='TimerManager'/>
</objects>";

		/// <summary>
		/// ContextSectionParser and UpgradeI18nTask read and write files under this folder.
		/// </summary>
		static string Unpacked(string file) => Path.Combine(Application.persistentDataPath, "resources", file);

		/// <summary>
		/// Runs a coroutine to its end at once, ignoring what it yields.
		/// </summary>
		static void Drain(IEnumerator e) { while (e.MoveNext()) { } }

		[Fact]
		public void TestContextBuildsTheGraphInItsScopeAndTearsItDown()
		{
			var context = Boot.Context();
			Directory.CreateDirectory(Unpacked("test"));
			// The section is stored as test/core-context.xml and parsed by name without extension,
			// adding its definitions to the context.
			File.WriteAllText(Unpacked("test/core-context.xml"), TestContext);
			var section = new ContextSectionParser("test/core-context");
			section.Load();
			Drain(section.Parse());
			var scopes = new List<string>();
			// Records every scope change, before and after, in order for the check at the end.
			ScopeChangeDeletage changing = (s, e) => scopes.Add(e.OldScope + ">" + e.NewScope);
			ScopeChangeDeletage changed = (s, e) => scopes.Add("done " + e.NewScope);
			context.ScopeChanging += changing;
			context.ScopeChanged += changed;
			var log = new StringWriter();
			var console = Console.Out;
			// LoadScope writes its messages to the console, which is captured so the asserts can
			// look for deadlock and [Error].
			Console.SetOut(log);
			try { context.LoadScope("core.test"); }
			finally { Console.SetOut(console); }

			// F2: two singletons over one by-value non-singleton: no false deadlock, a part each.
			Assert.DoesNotContain("deadlock", log.ToString());
			Assert.DoesNotContain("[Error]", log.ToString());
			var clock = context.GetObjectIfExists<CorePart>("core.clock", null);
			var a = context.GetObject<CorePart>("core.a");
			var b = context.GetObject<CorePart>("core.b");
			Assert.Equal("part", a.Link.Name);
			// a and b each get their own core.part because that definition is not a singleton.
			Assert.NotSame(a.Link, b.Link);
			Assert.True(clock.Inited);
			Assert.Equal(7, clock.Number);
			// F3: refs made during injection (a non-singleton with a ctor ref, a global singleton from a factory).
			var owner = context.GetObject<CorePart>("core.owner");
			Assert.Equal("made", owner.Other.Name);
			Assert.Same(clock, owner.Other.Link);
			Assert.True(owner.Other.Inited);
			// The factory definition calls Object.FindObjectOfType<TimerManager>, so the property
			// holds the scene's instance.
			Assert.Same(UnityEngine.Object.FindObjectOfType<TimerManager>(), owner.Timers);
			// F4: the scoped owner's list and dictionaries, the Type one by short name.
			Assert.Equal(new[] { clock, a }, owner.Parts);
			Assert.Same(b, owner.Named["b"]);
			Assert.Equal(typeof(TimerManager), owner.Types["timers"]);
			clock.RaisePing();
			Assert.Equal(1, owner.Pings);
			// Non-singletons are made on every lookup; unknown ids give the default or throw.
			Assert.NotSame(context.GetObject<CorePart>("core.part"), context.GetObject<CorePart>("core.part"));
			Assert.Null(context.GetObjectOrDefault<CorePart>("core.none", null));
			Assert.Throws<KeyNotFoundException>(() => context.GetObject<CorePart>("core.none"));

			// Leaving core.test disposes its objects and drops them, while global ones such as
			// timerManager remain.
			context.LoadScope("core.test.end");
			context.ScopeChanging -= changing;
			context.ScopeChanged -= changed;
			// Each change logs old>new before and "done new" after; the first change starts from
			// the global scope.
			Assert.Equal(new[] { "global>core.test", "done core.test", "core.test>core.test.end", "done core.test.end" }, scopes);
			Assert.True(clock.Disposed && owner.Disposed);
			Assert.Null(context.GetObjectIfExists<CorePart>("core.clock", null));
			Assert.NotNull(context.GetObject<TimerManager>("timerManager"));
		}

		[Fact]
		public void TestModeValidatesTheDefinitions()
		{
			var context = Boot.Context();
			// With Test set, Parse checks every ref against known definitions. The first pass over
			// the stock definitions must succeed.
			GamePrefs.Test = true;
			try
			{
				Drain(new ContextParser().Parse());
				// A global definition whose property refers to an id that is never defined.
				var bad = new ObjectDefinition { id = "core.bad", className = Part, scope = Context.GlobalScope };
				bad.properties["Other"] = new PropertyDefinition { name = "Other", refId = "core.nothing" };
				context.AddDefinition(bad);
				var e = Assert.Throws<Exception>(() => Drain(new ContextParser().Parse()));
				Assert.Equal("Missing object core.nothing referenced by core.bad", e.Message);
			}
			finally
			{
				// Removing the bad definition and clearing Test keeps later parses in other tests
				// from failing.
				context.definitions.Remove("core.bad");
				GamePrefs.Test = false;
			}
		}

		[Fact]
		public void InitializeInjectsAnObjectItMakesOnDemand()
		{
			// Made through its non-public constructor, apart from the booted context, so these
			// definitions touch nothing shared.
			var context = (Context)Activator.CreateInstance(typeof(Context), true);
			var owner = new ObjectDefinition { id = "core.g", className = Part, scope = Context.GlobalScope, singleton = true };
			owner.properties["Other"] = new PropertyDefinition { name = "Other", refId = "core.s" };
			context.AddDefinition(owner);
			// core.s belongs to another scope than the global owner. Initialize still builds it
			// for the owner's ref and keeps it, so GetObjectIfExists returns the same instance.
			context.AddDefinition(new ObjectDefinition { id = "core.s", className = Part, scope = "core.test", singleton = true });
			Drain(context.Initialize());
			Assert.Same(context.GetObjectIfExists<CorePart>("core.s", null), context.GetObject<CorePart>("core.g").Other);
		}

		/// <summary>
		/// Logs its id on start, yields null for the given number of frames, then logs its end. The
		/// weight passed to the base sets its share of the container's progress.
		/// </summary>
		class TestTask : BasicLoadingTask
		{
			readonly List<string> log;
			readonly int frames;
			public TestTask(List<string> log, float weight, int frames) : base(weight) { this.log = log; this.frames = frames; }
			public override IEnumerator Update()
			{
				log.Add(TaskId + ">");
				for (int i = 0; i < frames; i++) yield return null;
				log.Add(TaskId + "<");
			}
		}

		[Fact]
		public void ContainerRunsTasksAfterTheirRequirementsWithWeightedProgress()
		{
			var runner = Boot.Get<ICoroutineRunner>("coroutineRunner");
			var log = new List<string>();
			var container = new LoadingContainerTask { CoroutineRunner = runner };
			// c is added first but requires a and b, so it starts only when both are done. Its
			// weight 0 adds nothing to progress.
			container.AddTask("c", new TestTask(log, 0, 0)).Requires("a", "b").OnComplete(() => log.Add("c done"));
			var a = container.AddTask("a", new TestTask(log, 1, 6));
			var b = container.AddTask("b", new TestTask(log, 3, 1));
			bool complete = false;
			container.Complete += (s, e) => complete = true;
			container.Start();
			Assert.True(Boot.RunUntil(() => b.Completed));
			Assert.False(a.Completed);
			// With b (weight 3) done and a (weight 1) still running, progress is 3 / (1 + 3 + 0) =
			// 0.75.
			Assert.Equal(0.75f, container.Progress);
			Assert.True(Boot.RunUntil(() => complete));
			// a and b start together; b ends after 1 frame and a after 6, then c runs and its
			// OnComplete entry comes last.
			Assert.Equal(new[] { "a>", "b>", "b<", "a<", "c>", "c<", "c done" }, log);
			Assert.Equal(1f, container.Progress);
		}

		[Fact]
		public void LoaderFetchedTheTranslationsFromTheServer()
		{
			var i18n = Boot.Get<I18n>("i18n");
			// The loader fetched translations at boot, and the stored version equals the loader's.
			Assert.Equal(GameLoader.I18nVersion, GamePrefs.I18nVersion);
			var language = GamePrefs.Language;
			try
			{
				GamePrefs.Language = LangEnum.ENGLISH;
				Assert.Equal("Welcome to the farm", i18n["welcome"]);
				// A missing key comes back as the key itself.
				Assert.Equal("no.such.key", i18n["no.such.key"]);
				// Setting GamePrefs.Language switches later lookups to that language.
				GamePrefs.Language = LangEnum.SPANISH;
				Assert.Equal("Bienvenido a la granja", i18n["welcome"]);
			}
			finally { GamePrefs.Language = language; }
		}

		/// <summary>Answers one request with the given status and body.</summary>
		static string ServeOnce(int status, byte[] body)
		{
			// Port 0 makes the OS pick a free port; LocalEndpoint then gives the address to
			// return.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Task.Run(() =>
			{
				using (var client = listener.AcceptTcpClient())
				{
					var stream = client.GetStream();
					var reader = new StreamReader(stream);
					// Reads request lines up to the blank line that ends the headers before
					// answering.
					while (!string.IsNullOrEmpty(reader.ReadLine())) { }
					// Content-Length and Connection: close let the client read the whole body and
					// see the end of the response.
					stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " X\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
					stream.Write(body);
				}
				// The listener stops after one client, so each call serves a single request.
				listener.Stop();
			});
			return "http://" + listener.LocalEndpoint;
		}

		static void RunI18nTask(string url)
		{
			// The task builds its download address from server.url, so pointing it at the local
			// listener redirects the download. The old value is restored in finally.
			string server = Config.Instance.Get("server.url");
			Config.Instance.Set("server.url", url);
			try
			{
				var container = new LoadingContainerTask { CoroutineRunner = Boot.Get<ICoroutineRunner>("coroutineRunner") };
				var task = container.AddTask("i18n", new UpgradeI18nTask());
				container.Start();
				Assert.True(Boot.RunUntil(() => task.Completed));
			}
			finally { Config.Instance.Set("server.url", server); }
		}

		[Fact]
		public void I18nTaskSkipsEntriesOutsideItsFolderAndWritesNothingOnAnError()
		{
			Boot.Context();
			// The zip holds a directory entry, an entry named with ../ and a plain file.
			var zip = new MemoryStream();
			using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
			{
				archive.CreateEntry("core-dir/");
				foreach (var name in new[] { "../core-outside.txt", "core-inside.txt" })
					using (var w = new StreamWriter(archive.CreateEntry(name).Open())) w.Write("k=v");
			}
			// upgradeVersion is reset to 0 so the value the task sets becomes visible: 2 after a
			// good unpack.
			UpgradeI18nTask.upgradeVersion = 0;
			RunI18nTask(ServeOnce(200, zip.ToArray()));
			Assert.True(File.Exists(Unpacked("core-inside.txt")) && Directory.Exists(Unpacked("core-dir")));
			// The ../ entry was not written above the resources folder.
			Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "core-outside.txt")));
			Assert.Equal(2, UpgradeI18nTask.upgradeVersion);

			File.Delete(Unpacked("core-inside.txt"));
			UpgradeI18nTask.upgradeVersion = 0;
			// A 404 answer leaves the deleted file missing and upgradeVersion still 0.
			RunI18nTask(ServeOnce(404, zip.ToArray()));
			Assert.False(File.Exists(Unpacked("core-inside.txt")));
			Assert.Equal(0, UpgradeI18nTask.upgradeVersion);
		}

		/// <summary>
		/// Returns its argument unchanged; it only gives a lambda the Sequence.Step delegate type
		/// so Add can take it.
		/// </summary>
		static Sequence.Step Run(Sequence.Step step) => step;

		[Fact]
		public void SequenceRunsStepsByRequiresTriggersAndUnlocks()
		{
			var log = new List<string>();
			var results = new List<string>();
			Completion server = null;
			bool complete = false;
			var seq = new Sequence { TimerManager = Boot.Get<TimerManager>("timerManager") };
			seq.Add("load", Run(c => log.Add("load")));
			// MarkAsPending keeps server unfinished until the test calls Complete on the saved
			// completion.
			seq.Add("server", Run(c => { c.MarkAsPending(); server = c; }));
			seq.Add("parse", Run(c => log.Add("parse"))).Requires("load").Triggers(new List<string> { "extra" }).Unlocks(new List<string> { "server" });
			// extra is detached; in this run it appears right after parse, which names it in
			// Triggers.
			seq.Add("extra", Run(c => log.Add("extra"))).Detach();
			seq.Add("ui", Run(c => log.Add("ui"))).Requires("server");
			seq.Start(new Dictionary<string, Delegate>
			{
				{ "complete", (Action<object>)(src => complete = true) },
				{ SequenceEvent.STEP, (Action<object, string, int>)((src, name, result) => results.Add(name + ":" + result)) },
			});
			// ui is logged while server is still pending, and four step events come in before
			// server completes.
			Assert.True(Boot.RunUntil(() => log.Contains("ui") && results.Count == 4));
			Assert.Equal(new[] { "load", "parse", "extra", "ui" }, log);
			// The complete event has not fired while server is pending.
			Assert.False(complete);
			server.Complete();
			Assert.True(Boot.RunUntil(() => complete));
			// server's step event comes fifth, with STATUS_OK, only after Complete.
			Assert.Equal("server:" + SequenceStep.STATUS_OK, results[4]);
		}

		[Fact]
		public void TimedOutStepHaltsTheSequence()
		{
			var log = new List<string>();
			bool halted = false;
			var seq = new Sequence { TimerManager = Boot.Get<TimerManager>("timerManager") };
			// gate does nothing and is detached; the timeout handler is what unlocks it.
			seq.Add("gate", Run(c => { })).Detach();
			// wait never completes, so after a timeout of 50 the handler step unlocks gate and
			// halts the sequence.
			seq.Add("wait", Run(c => c.MarkAsPending())).Timeout(50, Run(c => { c.Unlock(new List<string> { "gate" }); c.Halt(); }));
			seq.Add("after", Run(c => log.Add("after"))).Requires("wait");
			seq.Add("report", Run(c => log.Add("report"))).Requires("gate");
			seq.Start(new Dictionary<string, Delegate> { { SequenceEvent.HALT, (Action<object>)(src => halted = true) } });
			Assert.True(Boot.RunUntil(() => halted));
			// after never ran, because the step it requires never completed.
			Assert.True(seq.GetStep("wait").timedout);
			// The step the halting one unlocked starts with the halt and runs before the halt is told.
			Assert.Equal(new[] { "report" }, log);
		}

		[Fact]
		public void PreferencesGoThroughTheDaoAndSurviveARestart()
		{
			Assert.NotNull(Boot.Get<GamePrefs>("gamePrefs"));
			var dao = Boot.Get<PrefsDao>("prefsDao");
			int news = GamePrefs.NewsVersion;
			try
			{
				// Setting the pref writes it through the DAO as the string "5".
				GamePrefs.NewsVersion = 5;
				Assert.Equal("5", dao.GetValue("newsVersion"));
				dao.Save("newsVersion", "6");
				// A new GamePrefs initialized from the same DAO picks up the value saved straight
				// into it, as after a restart.
				new GamePrefs { PrefsDao = dao }.Init();
				Assert.Equal(6, GamePrefs.NewsVersion);
				Assert.Equal("6", dao.Get()["newsVersion"]);
			}
			finally { GamePrefs.NewsVersion = news; }
			// This pref also lands in Unity's PlayerPrefs under performanceProfile.
			GamePrefs.PerformanceProfile = "core";
			Assert.Equal("core", PlayerPrefs.GetString("performanceProfile"));
		}

		/// <summary>
		/// Clears the static local properties cache by reflection so the next NativeAccess reads
		/// the file again.
		/// </summary>
		static void ForgetLocalProperties() =>
			typeof(LocalProperties).GetField("properties", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

		[Fact]
		public void NativeAccessIsNullOffAndroidAndTheLocalProfileWins()
		{
			var native = Boot.Get<INativeAccess>("nativeAccess");
			// Off Android the profile is TEST, there is no package name and the version ends in D.
			Assert.Equal(Profile.TEST, native.CurrentProfile);
			Assert.False(native.HasPackageName);
			Assert.EndsWith("D", native.Version);
			Directory.CreateDirectory(Unpacked("Data"));
			// The game.profile key in local-properties.xml overrides the profile, so a new
			// NativeAccess reports SANDBOX.
			File.WriteAllText(Unpacked("Data/local-properties.xml"), "<settings><key name='game.profile' value='sandbox'/></settings>");
			ForgetLocalProperties();
			try { Assert.Equal(Profile.SANDBOX, new NativeAccess().CurrentProfile); }
			finally { File.Delete(Unpacked("Data/local-properties.xml")); ForgetLocalProperties(); }
			// Application.platform is set back to LinuxPlayer afterwards, not to the value it had
			// before.
			Application.platform = RuntimePlatform.Android;
			try { Assert.True(new NativeAccess().HasPackageName); }
			finally { Application.platform = RuntimePlatform.LinuxPlayer; }
		}

		static IEnumerator WaitThen(Action done)
		{
			// The wait keeps done false until frames are pumped.
			yield return new WaitForSeconds(0.05f);
			done();
		}

		[Fact]
		public void CoroutineRunnerAndEventServiceComeFromTheContext()
		{
			var runner = Boot.Get<ICoroutineRunner>("coroutineRunner");
			Assert.IsType<CoroutineRunner>(runner);
			bool done = false;
			runner.Execute(WaitThen(() => done = true));
			Assert.False(done);
			Assert.True(Boot.RunUntil(() => done));
			var events = Boot.Get<EventService>("eventService");
			string tracked = null;
			// The handler records the source followed by the n value, so source "core" with n 1
			// gives "core1".
			Action<string, Dictionary<string, object>> track = (source, values) => tracked = source + values["n"];
			events.Tracked += track;
			events.trackEvent("core", new Dictionary<string, object> { { "n", 1 } });
			events.Tracked -= track;
			Assert.Equal("core1", tracked);
		}
	}
}
