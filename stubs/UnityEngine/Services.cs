// Stand-in for the Unity engine (UnityEngine.dll): application, log, time, input, player prefs,
// resources, WWW and the Android bridge classes that Theon's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public class HideInInspectorAttribute : Attribute
	{
	}

	public static class Application
	{
		public static int targetFrameRate;

		public static void Quit()
		{
			Engine.quit = true;
		}

		public static void OpenURL(string url)
		{
			// Only prints the URL in this stub, unlike Unity, which opens it in the browser or the
			// app that handles it.
			Engine.Print("open url: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print(message.ToString());
		}

		public static void LogWarning(object message)
		{
			Engine.Print("warning: " + message);
		}

		public static void LogError(object message)
		{
			Engine.Print("error: " + message);
		}
	}

	public static class Time
	{
		public static float deltaTime
		{
			get { return Engine.FrameTime; }
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition
		{
			get { return Engine.mousePosition; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keysDown.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			// The button argument is ignored in this stub, unlike Unity, which reports each mouse
			// button separately.
			return Engine.mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return Engine.mouseUp;
		}
	}

	// Kept in a file, one key and value a line, so that they last across runs.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, string> values;
		static string valuesPath;

		static Dictionary<string, string> Values
		{
			get
			{
				if (valuesPath != path)
				{
					valuesPath = path;
					values = File.Exists(path)
						? File.ReadAllLines(path).Select(line => line.Split('\t', 2)).ToDictionary(kv => kv[0], kv => kv[1])
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			// This stub writes the file on every set, unlike Unity, which writes on Save or at
			// quit.
			Save();
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void Save()
		{
			File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + kv.Value));
		}
	}

	// Loads the files in the folder Resources beside the program.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			var file = Directory.GetFiles(folder, path + ".*").FirstOrDefault();
			// Any type but TextAsset gives null in this stub, unlike Unity, which also loads other
			// asset types.
			if (file == null || typeof(T) != typeof(TextAsset))
				return null;
			return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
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

	// Downloads file:// and http:// URLs. The setting WWW_HOST, where set, takes the place of an http
	// URL's scheme and host (http://127.0.0.1:8000, or file:///a/folder), so that a server is reached
	// on this machine.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public readonly string text = "";

		public WWW(string url)
		{
			var uri = new Uri(url);
			var host = Environment.GetEnvironmentVariable("WWW_HOST");
			if (!uri.IsFile && !string.IsNullOrEmpty(host))
				url = host.TrimEnd('/') + uri.PathAndQuery;
			try
			{
				// This stub downloads while the constructor blocks, unlike Unity's WWW, which
				// downloads in the background.
				text = url.StartsWith("file:") ? File.ReadAllText(new Uri(url).LocalPath) : client.GetStringAsync(url).Result;
			}
			catch (Exception e)
			{
				Debug.LogError("WWW " + url + ": " + e.GetBaseException().Message);
			}
		}
	}

	// Reaches the Android side's classes (stand-ins compiled with the game) by their Java names.
	public class AndroidJavaObject
	{
		protected Type type;
		readonly object target;

		internal AndroidJavaObject(object target)
		{
			this.target = target;
			type = target == null ? null : target.GetType();
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Wrap<T>(CallStatic(methodName, args));
		}

		public object CallStatic(string methodName, params object[] args)
		{
			var values = args.Select(arg => arg is AndroidJavaObject ? ((AndroidJavaObject) arg).target : arg).ToArray();
			return type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static).Invoke(null, values);
		}

		public T GetStatic<T>(string fieldName)
		{
			return Wrap<T>(type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null));
		}

		static T Wrap<T>(object value)
		{
			return typeof(T) == typeof(AndroidJavaObject) ? (T) (object) new AndroidJavaObject(value) : (T) value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(null)
		{
			type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			if (type == null)
				throw new Exception("java.lang.ClassNotFoundException: " + className);
		}
	}
}
