// Stands in for Unity's Input, Touch, TouchPhase and KeyCode. The host sets the pointer, keys and
// acceleration; a pointer shows as both the mouse and touch 0, as on a device that reports both.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector2 pointer;
		internal static bool pointerDown;
		internal static readonly HashSet<KeyCode> keysWanted = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>();
		static bool held, wasHeld;
		static Vector2 pos, prevPos;
		static Touch[] current = new Touch[0];

		public static Vector3 acceleration;
		public static bool multiTouchEnabled = true;
		public static Vector3 mousePosition { get { return new Vector3(pos.x, pos.y, 0f); } }
		/// <summary>
		/// Only button 0 is ever down in this stub, while Unity also reports the right (1) and
		/// middle (2) buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int i) { return current[i]; }
		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return keys.Contains(k) && !prevKeys.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return !keys.Contains(k) && prevKeys.Contains(k); }
		public static bool anyKey { get { return keys.Count > 0 || held; } }
		public static bool anyKeyDown { get { foreach (KeyCode k in keys) if (!prevKeys.Contains(k)) return true; return held && !wasHeld; } }

		internal static void NextFrame()
		{
			wasHeld = held; held = pointerDown;
			prevPos = pos; pos = pointer;
			prevKeys.Clear(); prevKeys.UnionWith(keys);
			keys.Clear(); keys.UnionWith(keysWanted);
			if (!held && !wasHeld) { current = new Touch[0]; return; }
			TouchPhase phase = !wasHeld ? TouchPhase.Began : !held ? TouchPhase.Ended : pos != prevPos ? TouchPhase.Moved : TouchPhase.Stationary;
			current = new Touch[] { new Touch { fingerId = 0, phase = phase, position = pos, deltaPosition = wasHeld ? pos - prevPos : Vector2.zero, deltaTime = Time.deltaTime, tapCount = 1 } };
		}

		internal static void Reset()
		{
			pointer = pos = prevPos = Vector2.zero;
			pointerDown = held = wasHeld = false;
			keysWanted.Clear(); keys.Clear(); prevKeys.Clear();
			current = new Touch[0];
			acceleration = Vector3.zero;
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>
	/// Members here are numbered from 0 in order, unlike Unity, where each key has its own value
	/// (Space is 32, A is 97), so casting a key to int gives other numbers.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		UpArrow, DownArrow, RightArrow, LeftArrow
	}
}
