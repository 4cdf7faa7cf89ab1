// Stand-in for the Unity engine's value types and small statics (vectors, colours, frame time, random numbers, logging).
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) : this (x, y, 0f) { }
		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }
		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
		public static Color white { get { return new Color (1f, 1f, 1f); } }
		public static Color red { get { return new Color (1f, 0f, 0f); } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	/// <summary>Game time advances by the host's frames, 1/30 s each, not by the wall clock.</summary>
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Mathf {
		public static float Sin (float f) { return (float)Math.Sin (f); }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return max <= min ? min : random.Next (min, max); }
		/// <summary>
		/// The float Range here never returns max, since NextDouble stays below 1; Unity's float
		/// Range can return max as well.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine (message); }
		/// <summary>
		/// LogError writes the same plain line to standard error as Log does, while Unity records
		/// it as an error entry.
		/// </summary>
		public static void LogError (object message) { Console.Error.WriteLine (message); }
	}

	/// <summary>No mouse is attached: buttons are never down and the wheel never turns.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown (int button) { return false; }
		public static bool GetMouseButtonUp (int button) { return false; }
		public static float GetAxis (string axisName) { return 0f; }
	}
}
