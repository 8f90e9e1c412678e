// Stands in for Unity's MonoBehaviour and its messages: Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
// OnDestroy, OnApplicationPause and OnApplicationQuit are found by reflection (private ones too) and sent as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Method(GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			return Coroutine.Start(this, e, methodName);
		}

		public void StopCoroutine(IEnumerator routine) { Coroutine.Stop(c => c.owner == this && c.routine == routine); }
		public void StopCoroutine(string methodName) { Coroutine.Stop(c => c.owner == this && c.method == methodName); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { Coroutine.Stop(c => c.owner == this); }

		public static void print(object message) { Debug.Log(message); }
	}

	// the messages of each type, and their sending
	internal sealed class Messages
	{
		static readonly Dictionary<Type, Messages> s_All = new Dictionary<Type, Messages>();
		static readonly Type[] s_None = new Type[0];

		internal MethodInfo awake, onEnable, onDisable, start, update, lateUpdate, onDestroy, pause, quit;
		internal bool live;	// has a message sent to all: kept in Engine.live

		internal static Messages Of(Type t)
		{
			Messages m;
			if (s_All.TryGetValue(t, out m)) return m;
			m = new Messages
			{
				awake = Find(t, "Awake", s_None), onEnable = Find(t, "OnEnable", s_None), onDisable = Find(t, "OnDisable", s_None),
				start = Find(t, "Start", s_None), update = Find(t, "Update", s_None), lateUpdate = Find(t, "LateUpdate", s_None),
				onDestroy = Find(t, "OnDestroy", s_None), pause = Find(t, "OnApplicationPause", new Type[] { typeof(bool) }),
				quit = Find(t, "OnApplicationQuit", s_None)
			};
			m.live = m.start != null || m.update != null || m.lateUpdate != null || m.pause != null || m.quit != null;
			return s_All[t] = m;
		}

		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo Find(Type t, string name, Type[] args)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, Flags, null, args, null);
				if (m != null) return m;
			}
			return null;
		}

		// a method by name with no parameter or one, for StartCoroutine
		internal static MethodInfo Method(Type t, string name)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length <= 1) return m;
			return null;
		}

		internal static void Send(Behaviour b, MethodInfo m, params object[] args)
		{
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, args.Length == 0 ? null : args);
				if (r is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Engine.Report(ex.InnerException ?? ex); }
		}

		// Awake once, then OnEnable if it is enabled; while a scene is built they wait for its end
		internal static void Awaken(Behaviour b)
		{
			if (Engine.building || b.destroyed) return;
			Messages m = Of(b.GetType());
			if (!b.awoken)
			{
				b.awoken = true;
				if (m.live) Engine.live.Add(b);
				Send(b, m.awake);
			}
			if (b.destroyed || !b.m_Enabled || b.onEnabled || !b.go.activeInHierarchy) return;
			b.onEnabled = true;
			Send(b, m.onEnable);
		}

		static void Disable(Behaviour b)
		{
			if (!b.onEnabled) return;
			b.onEnabled = false;
			Send(b, Of(b.GetType()).onDisable);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.go == null || !b.go.activeInHierarchy) return;
			if (b.m_Enabled) Awaken(b);
			else Disable(b);
		}

		// the object has come active in the hierarchy: its behaviours and those of its active children wake
		internal static void Activate(GameObject go)
		{
			if (Engine.building) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is Behaviour b && b.go == go) Awaken(b);
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.go.m_Active && go.activeInHierarchy) Activate(t.go);
		}

		// the object has gone inactive in the hierarchy: OnDisable, and its coroutines stop
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b)
				{
					Disable(b);
					if (b is MonoBehaviour mb) mb.StopAllCoroutines();
				}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.go.m_Active) Deactivate(t.go);
		}

		internal static void Destroying(Behaviour b)
		{
			Disable(b);
			if (b is MonoBehaviour mb) mb.StopAllCoroutines();
			if (b.awoken) Send(b, Of(b.GetType()).onDestroy);
		}
	}
}
