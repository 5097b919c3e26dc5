// Stand-in for the Unity engine (not the engine itself): time, input, screen, console, saved
// preferences, scene loading and the small types the scripts name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Space,
		D,
		R,
		Escape
	}

	public static class Time
	{
		public static float timeScale = 1f;

		/// <summary>
		/// The fixed frame step, scaled.
		/// </summary>
		public static float deltaTime
		{
			get { return Engine.FrameStep * timeScale; }
		}
	}

	/// <summary>
	/// What the host pressed or tapped, for one frame.
	/// </summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool mouse;
		public static Vector3 mousePosition;

		internal static void Clear()
		{
			keys.Clear();
			mouse = false;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		/// <summary>
		/// Only button 0 is ever down in this stub; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouse;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 here, and height at 720, where Unity gives the real screen or window size.
		/// </summary>
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		/// <summary>
		/// Draws nothing in this stub; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	/// <summary>
	/// Whole numbers by key; Save writes key=value lines to path, which the next run reads.
	/// </summary>
	public static class PlayerPrefs
	{
		static string file = "playerprefs.txt";
		static Dictionary<string, int> values;

		public static string path
		{
			get { return file; }
			set
			{
				file = value;
				values = null;
			}
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							string[] parts = line.Split('=');
							int value;
							if (parts.Length == 2 && int.TryParse(parts[1], out value))
								values[parts[0]] = value;
						}
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Application
	{
		/// <summary>
		/// Loads at the end of the frame.
		/// </summary>
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(int index)
		{
			Engine.RequestScene(index);
		}

		[Obsolete("Use SceneManager.GetActiveScene")]
		public static int loadedLevel
		{
			get { return Engine.loadedScene; }
		}

		public static void OpenURL(string url)
		{
			// Only prints the address here; Unity opens it in the browser.
			Console.WriteLine("[browser] " + url);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.RequestScene(sceneBuildIndex);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Color color;
	}

	public class Slider : Component
	{
		float current;

		public float value
		{
			get { return current; }
			set { current = Math.Clamp(value, 0f, 1f); }
		}
	}

	public class Image : Component
	{
		float fill;

		public float fillAmount
		{
			get { return fill; }
			set { fill = Math.Clamp(value, 0f, 1f); }
		}
	}
}
