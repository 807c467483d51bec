// Stand-in for the Unity engine (see Engine.cs): values, assets, components and static services that
// the scripts call. Sounds and Debug.Log are written to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		/// <summary>
		/// This prints two decimals in parentheses, unlike Unity's RGBA form with three decimals.
		/// </summary>
		public override string ToString() { return $"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct RaycastHit { }

	public class Texture : Object { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AnimationClip : Object { public float length; }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1);
	}

	public class Renderer : Component { public Material material; }

	public class Light : Behaviour { public Color color = new Color(1, 1, 1); }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}

	public class AnimationState { public float length, time, speed = 1; }

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying { get; private set; }
		public AnimationState this[string name] { get { return states[name]; } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { length = clip.length }; }
		/// <summary>
		/// Play only sets isPlaying, which nothing clears, and no state's time moves; Unity plays
		/// the default clip and stops at its end.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public static class Time
	{
		/// Scaled by timeScale; the frame's length comes from the host (Engine.frame).
		public static float deltaTime, unscaledDeltaTime, timeScale = 1;
	}

	public enum KeyCode { Space, E, Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		/// <summary>
		/// Math.Clamp throws when min exceeds max, unlike Unity's Mathf.Clamp.
		/// </summary>
		public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		/// max is excluded.
		public static int Range(int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// max is never reached here, since NextDouble is below 1; Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen { public static int sleepTimeout; }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// The host sets it (--offline).
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int loadedLevel { get { return Engine.level; } }
		public static int levelCount { get { return Engine.scenes.Count; } }

		/// The scene is replaced once this frame has been shown.
		public static void LoadLevel(int index) { Engine.nextLevel = index; }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.quit = true;
		}
	}

	/// Kept in a plain text file, a key and its value a line, so they survive a restart.
	public static class PlayerPrefs
	{
		static string file = "playerprefs.txt";
		static Dictionary<string, string> values;

		public static string path { get { return file; } set { file = value; values = null; } }

		static Dictionary<string, string> Values
		{
			get
			{
				return values ??= File.Exists(file)
					? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
					: new Dictionary<string, string>();
			}
		}

		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(GetString(key, null), out int v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value)); }
	}
}
