// Stands in for Unity's legacy Animation: clips, their states and play state, advanced by Time.time; nothing moves.
// The models are blank, so every clip name has a clip, one second long, played once; the default clip (clip, a model's
// idle as its asset sets it) keeps its wrapMode, plays when the object comes active, and a Loop clip plays until another does.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers }

	public enum QueueMode { CompleteOthers, PlayNow }

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length { get { return 1f; } }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		internal readonly Animation owner;
		internal readonly AnimationClip clip;
		internal bool playing;
		float m_Time, m_Stamp, m_Speed = 1f;

		internal AnimationState(Animation owner, AnimationClip clip) { this.owner = owner; this.clip = clip; }

		// the time as of now, without looking at the end
		internal float Now { get { return playing ? m_Time + (Time.time - m_Stamp) * m_Speed : m_Time; } }

		internal void Start(float at) { playing = true; m_Time = at; m_Stamp = Time.time; }
		internal void Halt() { playing = false; m_Time = 0f; }

		public float speed
		{
			get { return m_Speed; }
			set { owner.Advance(); m_Time = Now; m_Stamp = Time.time; m_Speed = value; }
		}

		public float length { get { return clip.length; } }

		public float time
		{
			get { owner.Advance(); return Now; }
			set { m_Time = value; m_Stamp = Time.time; }
		}
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		List<string> m_Queue = new List<string>();
		Animation m_Owner;
		string m_Last;

		public AnimationCullingType cullingType { get; set; }
		public AnimationClip clip { get; set; }

		void OnEnable()
		{
			if (clip != null) Play(clip.name);
		}

		Dictionary<string, AnimationState> States
		{
			get
			{
				// a clone made by Instantiate starts with its own states
				if (m_Owner != this) { m_States = new Dictionary<string, AnimationState>(); m_Queue = new List<string>(); m_Owner = this; }
				return m_States;
			}
		}

		AnimationState State(string name)
		{
			AnimationState s;
			if (!States.TryGetValue(name, out s))
			{
				s = new AnimationState(this, clip != null && clip.name == name ? clip : new AnimationClip { name = name });
				States[name] = s;
			}
			return s;
		}

		// ends the states that have run their length and starts the queued ones where they ended
		internal void Advance()
		{
			while (true)
			{
				AnimationState done = null;
				foreach (AnimationState s in States.Values)
					if (s.playing && s.clip.wrapMode != WrapMode.Loop && s.Now >= s.length) { done = s; break; }
				if (done == null) return;
				float over = done.speed > 0f ? (done.Now - done.length) / done.speed : 0f;
				done.Halt();
				if (m_Queue.Count > 0 && !AnyPlaying())
				{
					m_Last = m_Queue[0];
					m_Queue.RemoveAt(0);
					AnimationState next = State(m_Last);
					next.Start(over * next.speed);
				}
			}
		}

		bool AnyPlaying()
		{
			foreach (AnimationState s in States.Values) if (s.playing) return true;
			return false;
		}

		public AnimationState this[string name] { get { return State(name); } }

		public bool isPlaying { get { Advance(); return AnyPlaying(); } }

		public bool IsPlaying(string name) { Advance(); return State(name).playing; }

		public AnimationClip GetClip(string name) { return State(name).clip; }

		// plays the last played clip
		public bool Play() { return m_Last != null && Play(m_Last); }

		// stops the others; a clip already playing goes on without rewinding
		public bool Play(string name)
		{
			Advance();
			m_Queue.Clear();
			foreach (KeyValuePair<string, AnimationState> p in States)
				if (p.Key != name) p.Value.Halt();
			AnimationState s = State(name);
			if (!s.playing) s.Start(0f);
			m_Last = name;
			return true;
		}

		public void CrossFade(string name) { Play(name); }

		public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }

		public AnimationState PlayQueued(string name, QueueMode mode)
		{
			if (mode == QueueMode.PlayNow || !isPlaying) { Play(name); return State(name); }
			m_Queue.Add(name);
			return State(name);
		}

		public void Stop()
		{
			foreach (AnimationState s in States.Values) s.Halt();
			m_Queue.Clear();
		}
	}
}
