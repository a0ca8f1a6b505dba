// Stand-in for Unity's scene objects (UnityEngine 4.x): objects, components, transforms and behaviours,
// with only the members that src and the player call. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName;
		
		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}
		
		internal virtual bool IsGone()
		{
			return destroyed;
		}
		
		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.IsGone();
			bool bNull = (object)b == null || b.IsGone();
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		
		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}
		
		public static implicit operator bool(Object o)
		{
			return o != null;
		}
		
		public override bool Equals(object o)
		{
			return this == o as Object;
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here; Unity also instantiates a component passed in,
			// while this cast throws.
			GameObject copy = Engine.Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			Engine.Awaken(Engine.BehavioursOf(copy));
			return copy;
		}
		
		public static void Destroy(Object obj)
		{
			// Only a GameObject can be destroyed here; Unity also destroys a single component
			// passed in, while this cast throws.
			Engine.toDestroy.Add((GameObject)obj);
		}
		
		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).kept = true;
		}
		
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
						return c;
				}
			}
			return null;
		}
	}
	
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		public string tag = "Untagged";
		public readonly Transform transform;
		
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		
		public void SetActive(bool value)
		{
			// Only the flag changes here, unlike Unity, which also sends OnEnable or OnDisable and
			// a first Awake on activation.
			active = value;
		}
		
		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T)
					return (T)c;
			}
			return null;
		}
		
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
			{
				// Only an exact name matches here, unlike Unity's GameObject.Find, which also
				// accepts a path such as "Parent/Child".
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject;
		
		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}
		
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		
		internal override bool IsGone()
		{
			return destroyed || gameObject.destroyed;
		}
		
		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
		
		internal virtual Component CopyTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}
	
	public class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		
		// World position: the parent's plus the local one (no rotation or scale here).
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		
		// Setting the parent keeps the world position.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}
		
		public int childCount { get { return children.Count; } }
		
		public Transform GetChild(int index)
		{
			return children[index];
		}
	}
	
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Time.time + time });
		}
		
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Pending p = new Engine.Pending { owner = this, routine = routine };
			Engine.Step(p);
		}
		
		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName);
		}
		
		public void StopAllCoroutines()
		{
			Engine.routines.RemoveAll(p => p.owner == this);
		}
		
		internal override Component CopyTo(GameObject owner)
		{
			MonoBehaviour b = (MonoBehaviour)base.CopyTo(owner);
			b.awoken = false;
			b.started = false;
			return b;
		}
		
		// Calls a message (Awake, Start, Update, an Invoke) by name: the most derived method, public or not.
		internal void Send(string methodName)
		{
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					try
					{
						m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
					}
					catch (Exception e)
					{
						Debug.LogError(e);
					}
					return;
				}
			}
		}
	}
}
