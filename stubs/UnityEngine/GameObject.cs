// Stands in for Unity's GameObject: a name, an active flag, a transform (always a RectTransform) and components.
// Scenes and prefabs are not written: objects made along a Transform.Find path are blank placeholders, and asking a
// placeholder for an engine component (Text, Image, Button, Camera ...) adds one.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly RectTransform m_Transform;
		internal bool m_Active = true;
		internal bool placeholder;	// made by a Find path or Resources, or copied from one
		internal bool asset;		// a root outside the scene (a prefab): not found, not updated
		internal bool keep;			// DontDestroyOnLoad

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			m_Transform = new RectTransform { go = this };
			components.Add(m_Transform);
			if (!asset) Engine.roots.Add(this);
		}

		internal static GameObject Placeholder(string name, Transform parent)
		{
			GameObject go = new GameObject(name, true) { placeholder = true };
			if (parent != null) { go.m_Transform.m_Parent = parent; parent.children.Add(go.m_Transform); }
			return go;
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; ; t = t.m_Parent)
				{
					if (!t.go.m_Active) return false;
					if (t.m_Parent == null) return !t.go.asset;
				}
			}
		}

		internal bool InScene { get { return !m_Transform.root.go.asset; } }

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			bool now = activeInHierarchy;
			if (now && !was) Messages.Activate(this);
			else if (was && !now) Messages.Deactivate(this);
		}

		public T GetComponent<T>() { return (T)(object)Get(typeof(T), placeholder); }

		internal Component Get(Type t, bool add)
		{
			foreach (Component c in components) if (t.IsInstanceOfType(c)) return c;
			if (!add || !IsEngineType(t)) return null;
			Component added = AddComponent(t);
			// the art a placeholder image would show: a blank sprite named after it
			if (added is UI.Image image) image.sprite = new Sprite { name = name };
			return added;
		}

		static bool IsEngineType(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
				&& (t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins");
		}

		// depth first over the active objects, itself included
		public T GetComponentInChildren<T>()
		{
			List<T> l = new List<T>();
			Collect(l, true);
			if (l.Count > 0) return l[0];
			return placeholder && IsEngineType(typeof(T)) ? (T)(object)AddComponent(typeof(T)) : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> l = new List<T>();
			Collect(l, false);
			return l.ToArray();
		}

		void Collect<T>(List<T> l, bool first)
		{
			if (!m_Active) return;
			foreach (Component c in components)
				if (c is T x) { l.Add(x); if (first) return; }
			foreach (Transform t in m_Transform.children)
			{
				t.go.Collect(l, first);
				if (first && l.Count > 0) return;
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: " + type + " is not a component");
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(type)) return m_Transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy) Messages.Awaken(b);
			return c;
		}

		// an active object by its name, or by its path from its root
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject r in Engine.roots.ToArray())
			{
				GameObject go = r.Search(parts, !name.StartsWith("/"));
				if (go != null) return go;
			}
			return null;
		}

		GameObject Search(string[] parts, bool anywhere)
		{
			if (!m_Active) return null;
			if (name == parts[0])
			{
				GameObject go = this;
				for (int i = 1; i < parts.Length && go != null; i++) go = go.ActiveChild(parts[i]);
				if (go != null) return go;
			}
			if (!anywhere) return null;
			foreach (Transform t in m_Transform.children)
			{
				GameObject go = t.go.Search(parts, true);
				if (go != null) return go;
			}
			return null;
		}

		// a step of a path: a name, or "name#n" for the n-th active child of that name; a name's ending spaces may be left out
		GameObject ActiveChild(string name)
		{
			int n, h = name.LastIndexOf('#');
			if (h > 0 && int.TryParse(name.Substring(h + 1), out n)) name = name.Substring(0, h);
			else n = 1;
			foreach (Transform t in m_Transform.children)
				if (t.go.m_Active && (t.go.name == name || t.go.name.TrimEnd() == name) && --n == 0) return t.go;
			return null;
		}

		// a copy of the tree outside the scene, with new components of the same types (their fields are copied by Object)
		internal static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true) { m_Active = src.m_Active, placeholder = src.placeholder };
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			go.m_Transform.CopyLocal(src.m_Transform);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component k = (Component)Activator.CreateInstance(c.GetType(), true);
				k.go = go;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform t in src.m_Transform.children)
			{
				GameObject child = CopyTree(t.go, map);
				child.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.children.Add(child.m_Transform);
			}
			return go;
		}

		// brings a copied tree into the scene at the root
		internal void Attach(Vector3 position, Quaternion rotation)
		{
			asset = false;
			Engine.roots.Add(this);
			m_Transform.localPosition = position;
			m_Transform.localRotation = rotation;
			Messages.Activate(this);
		}

		internal void RemoveComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b) Messages.Destroying(b);
			c.destroyed = true;
			components.Remove(c);
		}

		internal void DestroyTree(bool detach)
		{
			if (destroyed) return;
			foreach (Component c in components.ToArray())
				if (c is Behaviour b) Messages.Destroying(b);
			foreach (Transform t in m_Transform.children.ToArray()) t.go.DestroyTree(false);
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			if (!detach) return;
			if (m_Transform.m_Parent != null) m_Transform.m_Parent.children.Remove(m_Transform);
			else Engine.roots.Remove(this);
		}

		internal string Path { get { return m_Transform.m_Parent == null ? name : m_Transform.m_Parent.go.Path + "/" + Step; } }

		// its step in a path: the name, with "#n" when it is the n-th active child of that name (from the second on)
		internal string Step
		{
			get
			{
				int n = 0;
				foreach (Transform t in m_Transform.m_Parent.children)
				{
					if (t.go.m_Active && t.go.name == name) n++;
					if (t.go == this) break;
				}
				return n > 1 ? name + "#" + n : name;
			}
		}
	}
}
