// Stands in for Unity's legacy Animation: a clip plays for its length (or loops) and fires its
// AnimationEvents by message when their time comes. Nothing is animated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationEvent
	{
		public float time, floatParameter;
		public string functionName, stringParameter;
		public int intParameter;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions;
		public AnimationState animationState;
	}

	public class AnimationClip : Object
	{
		internal float clipLength;
		internal readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
		public WrapMode wrapMode;
		public float frameRate = 60f;
		public float length { get { return clipLength; } }
		public AnimationEvent[] events { get { return eventList.ToArray(); } }
		public void AddEvent(AnimationEvent e) { eventList.Add(e); eventList.Sort((a, b) => a.time.CompareTo(b.time)); }
	}

	public class AnimationState
	{
		internal Animation owner;
		internal bool playing;
		public AnimationClip clip;
		public string name;
		public float time, speed = 1f, weight = 1f;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public bool enabled { get { return playing; } set { playing = value; } }
		internal WrapMode Wrap { get { return wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true, animatePhysics;
		public WrapMode wrapMode;
		internal List<AnimationClip> clips = new List<AnimationClip>();
		internal List<string> clipNames = new List<string>();
		[NonSerialized] List<AnimationState> states;
		[NonSerialized] readonly List<string> queued = new List<string>();

		List<AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new List<AnimationState>();
					for (int i = 0; i < clips.Count; i++) states.Add(new AnimationState { owner = this, clip = clips[i], name = clipNames[i] });
					if (clip != null && !clips.Contains(clip)) states.Add(new AnimationState { owner = this, clip = clip, name = clip.name });
				}
				return states;
			}
		}

		public AnimationState this[string name] { get { return States.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }
		public int GetClipCount() { return States.Count; }
		public bool Contains(string name) { return this[name] != null; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
		public void AddClip(AnimationClip c, string name)
		{
			clips.Add(c); clipNames.Add(name);
			if (states != null) states.Add(new AnimationState { owner = this, clip = c, name = name });
		}
		public void RemoveClip(string name) { int i = clipNames.IndexOf(name); if (i >= 0) { clips.RemoveAt(i); clipNames.RemoveAt(i); } states = null; }

		public bool isPlaying { get { return States.Exists(s => s.playing); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>
		/// The mode is ignored in this stub, while Unity stops other animations according to it.
		/// </summary>
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in States) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.playing = false;
			s.time = 0f;
			s.playing = true;
			fired = -1f;
			return true;
		}
		/// <summary>
		/// Cross-fades here play at once and ignore fadeLength, while Unity fades over that time.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }
		/// <summary>
		/// Blend here stops the other clips on the same layer and ignores weight, while Unity
		/// blends toward the weight and leaves other playback alone.
		/// </summary>
		public void Blend(string name) { Play(name); }
		public void Blend(string name, float weight, float fadeLength) { Play(name); }
		public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string name, QueueMode mode)
		{
			if (mode == QueueMode.PlayNow || !isPlaying) Play(name); else queued.Add(name);
			return this[name];
		}
		public AnimationState CrossFadeQueued(string name) { return PlayQueued(name); }
		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode mode) { return PlayQueued(name, mode); }
		public void Stop() { foreach (AnimationState s in States) { s.playing = false; s.time = 0f; } queued.Clear(); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.playing = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in States) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		/// <summary>
		/// Samples nothing in this stub, while Unity applies the current state to the object.
		/// </summary>
		public void Sample() { }

		float fired = -1f;
		internal override void EngineAwake() { if (playAutomatically && isEnabled && clip != null) Play(); }

		/// <summary>
		/// Advances times and fires events only, so unlike Unity no curves move the object.
		/// </summary>
		internal override void EngineUpdate()
		{
			if (!isEnabled) return;
			foreach (AnimationState s in States.ToArray())
			{
				if (!s.playing) continue;
				float from = s.time, len = s.length;
				s.time += Time.deltaTime * s.speed;
				WrapMode wrap = s.Wrap;
				// PingPong runs forward and wraps like Loop here, while Unity plays it back and
				// forth.
				bool loops = wrap == WrapMode.Loop || wrap == WrapMode.PingPong;
				if (loops && len > 0f)
				{
					while (s.time >= len && s.playing) { Fire(s, from, len); from = 0f; s.time -= len; }
					if (s.playing) Fire(s, from, s.time);
				}
				else
				{
					Fire(s, from, Math.Min(s.time, len));
					if (s.time >= len && wrap != WrapMode.ClampForever && s.playing)
					{
						s.playing = false;
						s.time = 0f;
						if (queued.Count > 0 && !isPlaying) { string next = queued[0]; queued.RemoveAt(0); Play(next); }
					}
				}
			}
		}

		// Events in (from, to]; one at time 0 fires on the first frame after Play.
		void Fire(AnimationState s, float from, float to)
		{
			foreach (AnimationEvent e in s.clip.eventList)
			{
				bool due = (e.time > from && e.time <= to) || (e.time <= 0f && from <= 0f && fired < 0f);
				if (!due) continue;
				e.animationState = s;
				SendEvent(e);
			}
			fired = to;
		}

		void SendEvent(AnimationEvent e)
		{
			foreach (Component c in gameObject.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = Engine.Find(c.GetType(), e.functionName, 1);
				object[] args;
				if (m != null)
				{
					Type p = m.GetParameters()[0].ParameterType;
					args = new object[] { p == typeof(AnimationEvent) ? e : p == typeof(string) ? e.stringParameter : p == typeof(float) ? e.floatParameter : p == typeof(int) ? (object)e.intParameter : e.objectReferenceParameter };
				}
				else if (Engine.Find(c.GetType(), e.functionName, 0) != null) args = new object[0];
				else continue;
				object r = Engine.Invoke(c, e.functionName, args, false);
				if (r is IEnumerator) Engine.StartCoroutine((MonoBehaviour)c, (IEnumerator)r, e.functionName);
			}
		}

		// What the host shows: the clip that plays now.
		internal string Playing { get { AnimationState s = States.Find(x => x.playing); return s != null ? s.name : null; } }
	}
}
