// A plain stand-in for the game engine, not the engine itself: values, time, saved values,
// resources and the application.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public Vector2 normalized
		{
			get
			{
				float length = (float)Math.Sqrt(x * x + y * y);
				return length == 0 ? new Vector2(0, 0) : new Vector2(x / length, y / length);
			}
		}
		public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 normalized
		{
			get
			{
				float length = (float)Math.Sqrt(x * x + y * y + z * z);
				return length == 0 ? new Vector3(0, 0, 0) : this * (1 / length);
			}
		}
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Reflect(Vector3 d, Vector3 n)
		{
			return d - n * (2 * (n.x * d.x + n.y * d.y + n.z * d.z));
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
		/// <summary>
		/// Can return b in Unity, whose float range includes both ends; here NextDouble stays below
		/// 1, so b is never returned.
		/// </summary>
		public static float Range(float a, float b) { return a + (float)source.NextDouble() * (b - a); }
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.Load(name); }
		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.log.Add("opened " + url); }
	}

	/// <summary>Saved values, kept in a plain text file in the working folder: one key, a tab and its value a line.</summary>
	public static class PlayerPrefs
	{
		public const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		internal static void Reload()
		{
			values = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] parts = line.Split('\t', 2);
					if (parts.Length == 2)
						values[parts[0]] = parts[1];
				}
		}

		static string Get(string key)
		{
			if (values == null)
				Reload();
			return values.TryGetValue(key, out string value) ? value : null;
		}

		static void Set(string key, string value)
		{
			// Each set rewrites the whole file at once, whereas Unity keeps values in memory until
			// Save or quitting.
			Get(key);
			values[key] = value;
			var lines = new List<string>();
			foreach (var pair in values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		public static int GetInt(string key) { return int.TryParse(Get(key), out int value) ? value : 0; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static string GetString(string key) { return Get(key) ?? ""; }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public class Sprite : Object
	{
		public override string name { get; set; }
	}

	public static class Resources
	{
		/// <summary>Loads Resources/path.png from the program's folder, as a Sprite named path; null where there is none.</summary>
		public static T Load<T>(string path) where T : Object
		{
			// Only Sprites backed by a png file load here; Unity loads any asset type from its
			// Resources folders.
			string png = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (typeof(T) != typeof(Sprite) || string.IsNullOrEmpty(path) || !File.Exists(png))
				return null;
			return (T)(Object)new Sprite { name = path };
		}
	}
}
