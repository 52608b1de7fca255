// Stand-in for the engine's (UnityEngine) time, input, log, application, maths and immediate GUI.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		// A fixed step a frame, so that a run repeats exactly.
		public const float deltaTime = 0.02f;
		public static int frameCount { get; internal set; }
		public static float time { get { return frameCount * deltaTime; } }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	/// <summary>
	/// This stub has six keys only, unlike Unity's full set.
	/// </summary>
	public enum KeyCode { Escape, A, S, D, F, G }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Debug
	{
		// What the scripts logged, in order; the host prints it.
		public static readonly List<string> lines = new List<string>();
		public static void Log(object message) { lines.Add(message == null ? "Null" : message.ToString()); }
	}

	public static class Application
	{
		// The folder named by PERSISTENT_DATA_PATH (default: save/ in the working folder), made when missing.
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "save")).FullName; }
		}
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Mathf
	{
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Lerp(float a, float b, float t) { t = Math.Clamp(t, 0f, 1f); return a + (b - a) * t; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so each run draws the same numbers, unlike Unity, whose seed differs from
		/// run to run.
		/// </summary>
		static readonly System.Random random = new System.Random(0);
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		// The upper bound is left out.
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color gray { get { return new Color(.5f, .5f, .5f); } }
		public static Color grey { get { return gray; } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size here, unlike Unity, which reports the real screen.
		/// </summary>
		public const int width = 480, height = 800;
	}

	public class GUIStyle { public int fontSize; }
	public class GUISkin { public GUIStyle button = new GUIStyle(); }

	// Immediate GUI: what OnGUI drew in the last frame, and the caption the host clicked for the next.
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static readonly List<string> labels = new List<string>(), buttons = new List<string>();
		public static string clicked;

		internal static void Begin() { labels.Clear(); buttons.Clear(); }
		public static void Label(Rect position, string text) { labels.Add(text); }
		public static bool Button(Rect position, string text)
		{
			buttons.Add(text);
			// True only when the host clicked this caption for the frame, unlike Unity, which
			// answers a mouse click on the button's rectangle.
			return text.Trim() == clicked;
		}
	}

	public enum TextureFormat { ARGB32 }

	public class Texture2D : Object
	{
		private Color[] pixels;
		public readonly int width, height;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public Color[] GetPixels() { return pixels; }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		/// <summary>
		/// The rect and pivot are ignored here, unlike Unity, which uses them to cut and place the
		/// sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	public class SpriteRenderer : Component { public Sprite sprite; }

	public class Material : Object { }
}
