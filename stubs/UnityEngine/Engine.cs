// Stands in for Unity's player: the frame loop, the scenes and the console that takes a player's taps.
// Engine is not a Unity API: it is the host that the start and the tests drive. Time, Application and Debug are Unity's.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Behaviour> live = new List<Behaviour>();
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
		static readonly ConcurrentQueue<string> s_Lines = new ConcurrentQueue<string>();
		static readonly Stopwatch s_Wall = Stopwatch.StartNew();
		static double s_NextWall;
		static string s_PendingLevel;
		static bool s_InFrame;
		static volatile bool s_Ended;
		internal static bool building, quit;

		// game time runs this many times faster than the wall clock
		public static float Speed { get; set; } = 1f;

		// the exceptions that the game's code threw (each also written to stderr), for the tests
		public static readonly List<string> Errors = new List<string>();

		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		// destroys the roots that are not kept, builds the scene, then wakes what it made
		internal static void LoadScene(string name)
		{
			Action build;
			if (!s_Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
				return;
			}
			foreach (GameObject r in roots.ToArray()) if (!r.keep) Object.DestroyNow(r);
			Application.loadedLevelName = name;
			building = true;
			try { build(); }
			catch (Exception ex) { Report(ex); }
			finally { building = false; }
			foreach (GameObject r in roots.ToArray()) if (r.m_Active && !r.destroyed) Messages.Activate(r);
		}

		internal static void LoadLevel(string name)
		{
			if (s_InFrame || building) s_PendingLevel = name;
			else LoadScene(name);
		}

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation(name);
			s_Loads.Add(op);
			return op;
		}

		// the first load in the queue, a frame after it was asked for
		static void StepLoads()
		{
			if (s_Loads.Count == 0) return;
			AsyncOperation op = s_Loads[0];
			s_Loads.RemoveAt(0);
			LoadScene(op.scene);
			op.isDone = true;
		}

		// one frame: loads, Start, Update, coroutines, LateUpdate, Destroy
		public static void Frame()
		{
			s_InFrame = true;
			Time.Advance();
			Input.BeginFrame();
			StepLoads();
			for (bool any = true; any; )
			{
				any = false;
				foreach (Behaviour b in live.ToArray())
					if (!b.started && b.onEnabled && !b.destroyed) { any = true; b.started = true; Messages.Send(b, Messages.Of(b.GetType()).start); }
			}
			foreach (Behaviour b in live.ToArray())
				if (b.started && b.onEnabled && !b.destroyed) Messages.Send(b, Messages.Of(b.GetType()).update);
			Coroutine.Resume();
			foreach (Behaviour b in live.ToArray())
				if (b.started && b.onEnabled && !b.destroyed) Messages.Send(b, Messages.Of(b.GetType()).lateUpdate);
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= Time.time) { destroyQueue.Remove(d); Object.DestroyNow(d.Key); }
			Input.EndFrame();
			live.RemoveAll(b => b.destroyed);
			running.RemoveAll(c => c.done);
			s_InFrame = false;
			if (s_PendingLevel != null) { string n = s_PendingLevel; s_PendingLevel = null; LoadScene(n); }
		}

		// sleeps so that frames keep to targetFrameRate, Speed times faster; while a WWW is on its way the game waits
		// for it in wall time, as a phone would
		static void Pace()
		{
			double speed = WWW.pending > 0 ? Math.Min(Speed, 1.0) : Speed;
			double now = s_Wall.Elapsed.TotalSeconds;
			s_NextWall = Math.Max(s_NextWall + Time.FrameLength / speed, now - 0.25);
			if (s_NextWall > now) Thread.Sleep(TimeSpan.FromSeconds(s_NextWall - now));
		}

		public static void RunFor(float gameSeconds)
		{
			double end = Time.unscaled + gameSeconds - 1e-6;
			while (!quit && Time.unscaled < end) { Frame(); Pace(); }
		}

		public static bool RunUntil(Func<bool> cond, float gameSecondsTimeout)
		{
			double end = Time.unscaled + gameSecondsTimeout;
			while (!cond())
			{
				if (quit || Time.unscaled >= end) return false;
				Frame();
				Pace();
			}
			return true;
		}

		// the console program: the first scene, then frames in real time, each line of input run between two frames,
		// until Application.Quit or the end of the input
		public static void Run(string firstScene)
		{
			Console.OutputEncoding = Encoding.UTF8;
			quit = s_Ended = false;
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null) s_Lines.Enqueue(line);
				s_Ended = true;
			}) { IsBackground = true };
			reader.Start();
			LoadScene(firstScene);
			while (!quit)
			{
				string line;
				while (!quit && !Input.pending && s_Lines.TryDequeue(out line))
				{
					string o = Command(line);
					if (o.Length > 0) Console.WriteLine(o);
				}
				if (quit || (s_Ended && s_Lines.IsEmpty && !Input.pending)) break;
				Frame();
				Pace();
			}
			foreach (Behaviour b in live.ToArray())
				if (b.onEnabled && !b.destroyed) Messages.Send(b, Messages.Of(b.GetType()).quit);
		}

		// one console command; its output (or error) text
		public static string Command(string line)
		{
			line = line.Trim();
			int sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			GameObject go = cmd == "type" ? null : GameObject.Find(arg);
			switch (cmd)
			{
				case "":
					return "";
				case "click":
					if (go == null) return "not found: " + arg;
					Button b = (Button)go.Get(typeof(Button), false);
					if (b == null) return "no button: " + arg;
					if (!b.enabled || !b.interactable) return "not interactable: " + arg;
					try { b.onClick.Invoke(); }
					catch (Exception ex) { Report(ex); }
					return "";
				case "type":
					return Type(arg);
				case "touch":
					if (go == null) return "not found: " + arg;
					while (Input.pending) Frame();
					Input.Tap(go);
					return "";
				case "drag":
					int to = arg.IndexOf(" > ");
					GameObject from = to < 0 ? null : GameObject.Find(arg.Substring(0, to)), at = to < 0 ? null : GameObject.Find(arg.Substring(to + 3));
					if (from == null || at == null) return "not found: " + arg;
					while (Input.pending) Frame();
					Input.Drag(from, at);
					return "";
				case "key":
					if (arg != "escape") return "unknown key: " + arg;
					while (Input.pending) Frame();
					Input.Press(KeyCode.Escape);
					return "";
				case "wait":
					float s;
					if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out s)) return "not a number: " + arg;
					RunFor(s);
					return "";
				case "pause":
					float p;
					if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out p)) return "not a number: " + arg;
					Pause(true);
					Thread.Sleep(TimeSpan.FromSeconds(p));
					Pause(false);
					return "";
				case "show":
					if (arg.Length > 0 && go == null) return "not found: " + arg;
					StringBuilder sb = new StringBuilder();
					if (go != null) Show(go, go.Path, sb);
					else foreach (GameObject r in roots.ToArray()) Show(r, r.name, sb);
					return sb.ToString().TrimEnd('\n');
				case "quit":
					Application.Quit();
					return "";
				default:
					return "unknown command: " + cmd + " (click, type, touch, drag FROM > TO, key escape, wait, pause, show, quit)";
			}
		}

		// OnApplicationPause to every enabled behaviour: the game goes to the background, or comes back
		static void Pause(bool isPaused)
		{
			foreach (Behaviour b in live.ToArray())
				if (b.onEnabled && !b.destroyed) Messages.Send(b, Messages.Of(b.GetType()).pause, isPaused);
		}

		// "type PATH TEXT": PATH is the longest start of the line that names an active object
		static string Type(string arg)
		{
			for (int i = arg.Length; i > 0; i = arg.LastIndexOf(' ', i - 1))
			{
				GameObject go = GameObject.Find(arg.Substring(0, i));
				if (go == null) continue;
				string text = i < arg.Length ? arg.Substring(i + 1) : "";
				InputField f = go.GetComponent<InputField>();
				if (f == null) return "no input field: " + arg.Substring(0, i);
				f.text = text;
				Text shown = f.textComponent ?? (Text)go.Get(typeof(Text), false) ?? go.transform.Child("tx_Input")?.GetComponent<Text>();
				if (shown != null) shown.text = text;
				try { f.onEndEdit.Invoke(text); }
				catch (Exception ex) { Report(ex); }
				return "";
			}
			return "not found: " + arg;
		}

		static void Show(GameObject go, string path, StringBuilder sb)
		{
			if (!go.m_Active) return;
			Text t = (Text)go.Get(typeof(Text), false);
			if (t != null && t.enabled && !string.IsNullOrEmpty(t.text)) sb.Append(path).Append(": ").Append(t.text.Replace("\n", "\\n")).Append('\n');
			foreach (Transform c in go.transform.children.ToArray()) Show(c.gameObject, path + "/" + c.gameObject.Step, sb);
		}

		// destroys every object and forgets the scenes, time, input and pending commands, for a clean start
		public static void Reset()
		{
			foreach (GameObject r in roots.ToArray()) r.DestroyTree(false);
			roots.Clear(); live.Clear(); running.Clear(); destroyQueue.Clear(); s_Loads.Clear(); s_Scenes.Clear(); Errors.Clear();
			string line;
			while (s_Lines.TryDequeue(out line)) { }
			s_PendingLevel = null;
			building = quit = s_InFrame = false;
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			Application.loadedLevelName = string.Empty;
			Application.targetFrameRate = 60;
		}

		internal static void Report(Exception ex)
		{
			string at = ex.StackTrace == null ? "" : ex.StackTrace.Split('\n')[0].Trim();
			string s = ex.GetType().Name + ": " + ex.Message + " " + at;
			Errors.Add(s);
			Console.Error.WriteLine(s);
		}
	}

	public static class Time
	{
		internal static double unscaled, scaled;

		public static float deltaTime { get; private set; }
		public static float time { get { return (float)scaled; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		// game time since the start, whatever the timeScale
		public static float realtimeSinceStartup { get { return (float)unscaled; } }

		internal static float FrameLength { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }

		internal static void Advance()
		{
			frameCount++;
			unscaled += FrameLength;
			deltaTime = FrameLength * timeScale;
			scaled += deltaTime;
		}

		internal static void Reset() { unscaled = scaled = 0; deltaTime = 0f; timeScale = 1f; frameCount = 0; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static int targetFrameRate { get; set; } = 60;

		// the console is no phone: the desktop player of this machine
		public static RuntimePlatform platform
		{
			get
			{
				return RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? (RuntimePlatform)2
					: RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? (RuntimePlatform)1 : (RuntimePlatform)13;
			}
		}

		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		// GAME_DATA_DIR if set, else a folder in the user's local application data
		public static string persistentDataPath
		{
			get
			{
				string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(d))
				{
					string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
					d = Path.Combine(string.IsNullOrEmpty(home) ? Path.GetTempPath() : home, "ProjectTD");
				}
				Directory.CreateDirectory(d);
				return d;
			}
		}

		// at the end of the frame
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Engine.quit = true; }
	}

	// writes to stderr, one line each
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
