// Stands in for Unity's Resources, TextAsset and PlayerPrefs. A TextAsset is a real file under
// <AppContext.BaseDirectory>/Resources/<path>.<any extension>; anything else (Sprite, prefab GameObject, AudioClip,
// Shader ...) is a blank placeholder named after the last part of its path. A prefab is an asset outside the scene
// until Instantiate copies it in. PlayerPrefs are kept in a file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// the same object for the same path and type, as Unity
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object o;
			if (s_Loaded.TryGetValue(key, out o) && o != null) return o;
			string file = FindFile(path), last = path.Substring(path.LastIndexOf('/') + 1);
			Type t = systemTypeInstance;
			if (t == typeof(TextAsset) || (t == typeof(Object) && file != null))
				o = file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = last };
			else if (t == typeof(Object) || t == typeof(GameObject))
				o = GameObject.Placeholder(last, null);
			else if (typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
			{
				o = (Object)Activator.CreateInstance(t, true);
				o.name = last;
			}
			else o = null;
			return s_Loaded[key] = o;
		}

		static string FindFile(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(path);
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files)
				if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta") && !f.EndsWith(".cs")) return f;
			return null;
		}

		internal static void Reset() { s_Loaded.Clear(); }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public string text { get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return m_Bytes; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// one "key=value" a line, both escaped
		static Dictionary<string, string> Prefs
		{
			get
			{
				if (s_Prefs != null) return s_Prefs;
				s_Prefs = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int i = line.IndexOf('=');
						if (i > 0) s_Prefs[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
					}
				return s_Prefs;
			}
		}

		static void Set(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int v;
			return Prefs.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string s;
			return Prefs.TryGetValue(key, out s) ? s : defaultValue;
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Prefs) lines.Add(Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value));
			File.WriteAllLines(FilePath, lines);
		}

		internal static void Reset() { s_Prefs = null; }
	}
}
