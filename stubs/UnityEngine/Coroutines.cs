// Stands in for Unity's coroutines: Coroutine, YieldInstruction, WaitForSeconds (game time) and AsyncOperation.
// A coroutine runs to its first yield when started, then resumes each frame after Update; a yielded
// IEnumerator runs nested, a yielded Coroutine, WWW or AsyncOperation is waited for until it is done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
		internal virtual bool keepWaiting { get { return false; } }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal readonly string scene;

		internal AsyncOperation(string scene) { this.scene = scene; }

		public bool isDone { get; internal set; }

		internal override bool keepWaiting { get { return !isDone; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Wait;
		float m_ResumeAt;
		int m_Frame;

		internal override bool keepWaiting { get { return !done; } }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method, m_Frame = Time.frameCount };
			c.m_Stack.Push(routine);
			Engine.running.Add(c);
			c.Step();
			return c;
		}

		internal static void Stop(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in Engine.running) if (which(c)) c.done = true;
		}

		// runs until the next yield that waits
		void Step()
		{
			while (!done)
			{
				IEnumerator top = m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Engine.Report(ex); done = true; return; }
				if (done) return;
				if (!more)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0) { done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator inner) { m_Stack.Push(inner); continue; }
				m_Wait = y;
				if (y is WaitForSeconds w) m_ResumeAt = Time.time + w.seconds;
				return;
			}
		}

		// resumes what may go on after Update
		internal static void Resume()
		{
			foreach (Coroutine c in Engine.running.ToArray())
			{
				if (c.done) continue;
				if (c.owner == null) { c.done = true; continue; }
				if (c.m_Frame == Time.frameCount) continue;
				if (c.m_Wait is WaitForSeconds && Time.time < c.m_ResumeAt) continue;
				if (c.m_Wait is YieldInstruction yi && yi.keepWaiting) continue;
				c.m_Frame = Time.frameCount;
				c.Step();
			}
		}
	}
}
