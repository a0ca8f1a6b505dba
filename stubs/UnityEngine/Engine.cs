// Stand-in for the Unity player loop: the host side that the player drives. It builds scenes through
// builders the player registers, sends Awake, Start and Update, runs invokes and coroutines, and applies
// destroys and scene loads at the end of each frame. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float at;
			public int afterFrame;
		}
		
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> toDestroy = new List<GameObject>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Pending> routines = new List<Pending>();
		internal static Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string levelToLoad;
		internal static int frame;
		public static bool quit;
		public static string sceneName;
		
		public static IList<GameObject> Objects { get { return objects; } }
		
		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}
		
		// A prefab template stays out of the scene: not found, hit, updated or shown.
		public static GameObject MakePrefab(GameObject template)
		{
			objects.Remove(template);
			foreach (Transform child in template.transform.children)
				MakePrefab(child.gameObject);
			return template;
		}
		
		public static void RegisterResource(string path, GameObject template)
		{
			resources[path] = MakePrefab(template);
		}
		
		public static void Start(string dataPath, string prefsPath, string firstScene)
		{
			Application.dataPath = dataPath;
			PlayerPrefs.Load(prefsPath);
			Load(firstScene);
		}
		
		// One frame of 1/60 s: Start, Update, invokes and coroutines, then destroys and a scene load.
		public static void Frame()
		{
			// Time advances a fixed 1/60 s per frame from the frame count, unlike Unity, where
			// Time.time follows real elapsed time.
			Time.time = (float)(frame / 60.0);
			foreach (MonoBehaviour b in Live())
			{
				if (!b.started && Runs(b))
				{
					b.started = true;
					b.Send("Start");
				}
			}
			foreach (MonoBehaviour b in Live())
			{
				if (b.started && Runs(b))
					b.Send("Update");
			}
			foreach (Pending p in invokes.ToArray())
			{
				if (p.owner.IsGone())
					invokes.Remove(p);
				else if (Time.time >= p.at && invokes.Remove(p))
					p.owner.Send(p.method);
			}
			foreach (Pending p in routines.ToArray())
			{
				if (p.owner.IsGone())
					routines.Remove(p);
				else if (frame > p.afterFrame && Time.time >= p.at && routines.Remove(p))
					Step(p);
			}
			Input.EndFrame();
			ApplyDestroys();
			if (quit)
				PlayerPrefs.Save();
			else if (levelToLoad != null)
				Load(levelToLoad);
			frame++;
		}
		
		private static bool Runs(MonoBehaviour b)
		{
			return b.enabled && !b.IsGone() && b.gameObject.activeInHierarchy;
		}
		
		private static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
				}
			}
			return list;
		}
		
		internal static List<MonoBehaviour> BehavioursOf(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour)
					list.Add((MonoBehaviour)c);
			}
			foreach (Transform child in go.transform.children)
				list.AddRange(BehavioursOf(child.gameObject));
			return list;
		}
		
		// Runs a coroutine to its next yield. It resumes the next frame (a WWW has loaded by then), or once a
		// WaitForSeconds has passed.
		internal static void Step(Pending p)
		{
			bool more;
			try
			{
				more = p.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more)
				return;
			p.afterFrame = frame;
			p.at = 0f;
			WaitForSeconds wait = p.routine.Current as WaitForSeconds;
			if (wait != null)
				p.at = Time.time + wait.seconds;
			routines.Add(p);
		}
		
		internal static void Awaken(List<MonoBehaviour> list)
		{
			foreach (MonoBehaviour b in list)
			{
				// Unity's serializer leaves unset public arrays empty.
				foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.FieldType.IsArray && f.GetValue(b) == null)
						f.SetValue(b, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
			}
			foreach (MonoBehaviour b in list)
			{
				// Awake is sent even to behaviours on inactive objects, unlike Unity, which holds
				// Awake until the object is first active.
				if (!b.IsGone())
				{
					b.awoken = true;
					b.Send("Awake");
				}
			}
		}
		
		internal static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.active = original.active;
			copy.transform.localPosition = original.transform.localPosition;
			if (parent != null)
			{
				copy.transform.parent = parent;
				copy.transform.localPosition = original.transform.localPosition;
			}
			foreach (Component c in original.components)
			{
				if (!(c is Transform))
					copy.components.Add(c.CopyTo(copy));
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}
		
		private static void ApplyDestroys()
		{
			foreach (GameObject go in toDestroy)
			{
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				Remove(go);
			}
			toDestroy.Clear();
		}
		
		private static void Remove(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Remove(child.gameObject);
		}
		
		private static void Load(string name)
		{
			levelToLoad = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.kept)
					toDestroy.Add(go);
			}
			ApplyDestroys();
			int first = objects.Count;
			sceneName = name;
			// An unregistered scene name throws here, unlike Unity, which logs an error that the
			// level could not be loaded.
			scenes[name]();
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			for (int i = first; i < objects.Count; i++)
			{
				foreach (Component c in objects[i].components)
				{
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
				}
			}
			Awaken(list);
			ApplyDestroys();
		}
	}
}
