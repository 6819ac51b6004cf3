// Stand-in for the rest of the Unity engine (UnityEngine) that the game calls: camera, screen, sprites,
// animation, audio, gizmos, PlayerPrefs (a file in the working directory), WWW, Debug and the Android bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main { get { return Host.Live<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	/// <summary>Blank placeholder art: a name and a size.</summary>
	public class Sprite : Object
	{
		public Bounds bounds;

		public Sprite(string name, float width, float height)
		{
			this.name = name;
			bounds.size = new Vector3(width, height, 0);
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Material material = new Material();
	}

	public class Animation : Behaviour
	{
		public bool isPlaying = true;

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}

	/// <summary>Kept in PlayerPrefs.txt in the working directory, so a second start remembers them.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				return prefs ??= File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Prefs.TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Prefs.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		static void Set(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}

		static void Save()
		{
			File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>Reads a file:// URL at once, an http:// one in the background; text or error.</summary>
	public class WWW
	{
		public string text;
		public string error;
		Task task;

		public WWW(string url)
		{
			if (url.StartsWith("file://")) Fetch(() => File.ReadAllText(new Uri(url).LocalPath));
			else task = Task.Run(() => Fetch(() => new HttpClient().GetStringAsync(url).Result));
		}

		public bool isDone { get { return task == null || task.IsCompleted; } }

		void Fetch(Func<string> read)
		{
			try { text = read(); }
			catch (Exception e) { error = e.GetBaseException().Message; }
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>The Java bridge to the device, which is this machine: android_id is its name.</summary>
	public class AndroidJavaObject
	{
		public T Call<T>(string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject();
		}

		/// <summary>Settings.Secure.getString(resolver, "android_id").</summary>
		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)(object)Environment.MachineName;
		}
	}
}
