// Stands in for the Unity engine (UnityEngine): its values and static services. Levels are not
// loaded, only named; PlayerPrefs are kept in memory; the log goes to standard output.
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		internal static double now;
	}

	public static class Random {
		static System.Random generator = new System.Random();

		// max is left out.
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// The result never reaches max here, as NextDouble stays below 1; Unity's float Range
			// can return max.
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
		}
	}

	public static class Debug {
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> strings = new Dictionary<string, string>();

		public static bool HasKey(string key)
		{
			return strings.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			string value;
			return strings.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			strings[key] = value;
		}

		public static void DeleteAll()
		{
			strings.Clear();
		}
	}
}
