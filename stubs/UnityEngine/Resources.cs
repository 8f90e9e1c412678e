// Stands in for Unity's Resources and TextAsset. A TextAsset is a real file under
// <AppContext.BaseDirectory>/Resources/<path>.<any extension>; anything else (Sprite, prefab GameObject, AudioClip,
// Shader ...) is a blank placeholder named after the last part of its path. A prefab is an asset outside the scene
// until Instantiate copies it in; a unit model's (AssetBundle/Char/N) holds its model as its asset does.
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
				o = Prefab(path, last);
			else if (typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
			{
				o = (Object)Activator.CreateInstance(t, true);
				o.name = last;
			}
			else o = null;
			return s_Loaded[key] = o;
		}

		// a unit model: "unit" with its idle clip (looping) as its default clip, and "unit/body" with its renderer
		static GameObject Prefab(string path, string last)
		{
			GameObject go = GameObject.Placeholder(last, null);
			if (path.StartsWith("AssetBundle/Char/"))
			{
				go.transform.Find("unit").GetComponent<Animation>().clip = new AnimationClip { name = "Unit" + last + "Idle", wrapMode = WrapMode.Loop };
				go.transform.Find("unit/body").GetComponent<SkinnedMeshRenderer>();
			}
			return go;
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
	}
}
