// A plain stand-in for the Unity engine, not the engine itself: vectors, maths, randomness, the log,
// PlayerPrefs (in memory), resources and audio (the clips are missing art: a source prints the name
// of the clip it plays). Written for this project from the scripts' calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2 {
		public float x;
		public float y;
		public static readonly Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) {
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public override string ToString() {
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")";
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString() {
			return "(" + x.ToString("0.###") + ", " + y.ToString("0.###") + ", " + z.ToString("0.###") + ")";
		}
	}

	/// <summary>
	/// Holds its rotation as euler angles: the scripts only pass a rotation on.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Kept in memory for as long as the program runs.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue) {
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static float GetFloat(string key, float defaultValue) {
			return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}
	}

	/// <summary>
	/// The sounds are missing art: a clip is only its path.
	/// </summary>
	public static class Resources {
		public static Object Load(string path) {
			return new AudioClip { name = path };
		}

		public static void UnloadUnusedAssets() {
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public AudioClip clip;

		public void Play() {
			Console.WriteLine("sound " + clip.name);
		}
	}
}
