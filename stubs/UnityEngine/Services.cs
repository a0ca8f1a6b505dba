// Stand-in for Unity's application, time, camera, physics, input, prefs, resources and web services,
// as src calls them, on a 720 x 1280 Android screen with no network. Not the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { Android }
	
	public enum KeyCode { Escape }
	
	public enum TouchScreenKeyboardType { Default }
	
	public static class Application
	{
		public static string dataPath;
		public static int targetFrameRate;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}
		
		public static void Quit()
		{
			Engine.quit = true;
		}
		
		public static void OpenURL(string url)
		{
			Console.WriteLine("[OpenURL] " + url);
		}
	}
	
	public static class Time
	{
		public static float time;
		public static float deltaTime { get { return 1f / 60f; } }
	}
	
	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}
	
	// The main camera: orthographic, 10 world units tall, centred on 0, looking along +z from z = -10,
	// so every ray runs along +z.
	public class Camera
	{
		public static readonly Camera main = new Camera();
		
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3((p.x / Screen.width - 0.5f) * 10f * Screen.width / Screen.height, (p.y / Screen.height - 0.5f) * 10f, p.z - 10f);
		}
		
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)) };
		}
	}
	
	public static class Physics
	{
		// Hits the enabled box nearest the camera, of an active object, that contains the ray.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject go in Engine.objects)
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !go.activeInHierarchy)
					continue;
				Vector3 c = go.transform.position + box.center;
				float front = c.z - box.size.z / 2f;
				if (Math.Abs(ray.origin.x - c.x) <= box.size.x / 2f && Math.Abs(ray.origin.y - c.y) <= box.size.y / 2f
					&& front < nearest && front - ray.origin.z <= distance)
				{
					nearest = front;
					hit.transform = go.transform;
					hit.point = new Vector3(ray.origin.x, ray.origin.y, front);
				}
			}
			return hit.transform != null;
		}
	}
	
	public static class Input
	{
		public static Vector3 mousePosition;
		private static bool held;
		private static bool down;
		private static bool up;
		private static bool back;
		
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return back; }
		
		// Set by the player before a frame: the finger at a screen point, pressed or not.
		public static void Touch(Vector3 screenPoint, bool pressed)
		{
			mousePosition = screenPoint;
			down = pressed && !held;
			up = !pressed && held;
			held = pressed;
		}
		
		public static void PressBack()
		{
			back = true;
		}
		
		internal static void EndFrame()
		{
			down = false;
			up = false;
			back = false;
		}
	}
	
	// Kept in a file that the player names, read at start, written on Save and on quit.
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> values = new Dictionary<string, string>();
		private static string path;
		
		internal static void Load(string file)
		{
			path = file;
			values.Clear();
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
						values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			}
		}
		
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(path, lines);
		}
		
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return int.Parse(values[key], CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { return float.Parse(values[key], CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
	}
	
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Texture2D));
		}
		
		// A registered prefab, else a blank placeholder named by the path (missing art).
		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (Engine.resources.TryGetValue(path, out prefab))
				return prefab;
			Object placeholder = type == typeof(Material) ? new Material() : (Object)new Texture2D();
			placeholder.name = path;
			return placeholder;
		}
	}
	
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[Log] " + message);
		}
		
		public static void LogError(object message)
		{
			Console.WriteLine("[Error] " + message);
		}
	}
	
	public class WaitForSeconds
	{
		internal float seconds;
		
		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
	
	// Reads file:// and jar:file:// URLs from disk. There is no network: an http(s) URL is answered by the
	// file web/HOST/PATH under the data folder where one exists, and any other URL fails at once.
	public class WWW
	{
		public string text;
		public string error;
		
		public WWW(string url)
		{
			string file = null;
			if (url.StartsWith("jar:file://") && url.Contains("!/assets/"))
			{
				// An Android build packs StreamingAssets into the APK's assets folder.
				int bang = url.IndexOf("!/assets/");
				file = url.Substring(11, bang - 11) + "/StreamingAssets/" + url.Substring(bang + 9);
			}
			else if (url.StartsWith("file://"))
				file = url.Substring(7);
			else if (url.StartsWith("http://") || url.StartsWith("https://"))
			{
				string served = Application.dataPath + "/web/" + url.Substring(url.IndexOf("//") + 2);
				if (File.Exists(served))
					file = served;
			}
			
			if (file == null)
				error = "No network: " + url;
			else if (!File.Exists(file))
				error = "File not found: " + file;
			else
				text = File.ReadAllText(file);
		}
	}
	
	public class TouchScreenKeyboard
	{
		public string text;
		public bool done;
		public bool wasCanceled;
		public bool active;
		
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder)
		{
			return new TouchScreenKeyboard { text = text, active = true };
		}
	}
}
