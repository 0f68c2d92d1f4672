// Stand-in for the Unity engine (UnityEngine.dll): the object model that Theon's scripts call
// (objects, game objects, components, behaviours, transforms), run by Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		[NonSerialized] internal bool destroyed;

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null) || x.destroyed;
			bool yNull = ReferenceEquals(y, null) || y.destroyed;
			return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			// Equals compares references only, so a destroyed object is not Equals(null) here,
			// while Unity's Equals treats it as null, as == does.
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied or destroyed here, and a component passed in throws
			// InvalidCastException, while Unity accepts any Object.
			return Engine.Instantiate((GameObject) original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy((GameObject) obj);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.DestroyLater((GameObject) obj, t);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;

		public bool activeSelf { get; internal set; }
		public Transform transform { get; internal set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Adds a component; on an object not yet loaded, as the start builds its scene.
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			// Awake and OnEnable do not run when a component is added here, while Unity runs them
			// at once on an active object.
			Engine.Attach(this, component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (var component in components)
				if (component is T)
					return component as T;
			return null;
		}

		public void SetActive(bool value)
		{
			Engine.SetActive(this, value);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.SendMessage(this, methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, null, options);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, options);
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		[NonSerialized] internal bool onEnableCalled;

		public void StartCoroutine(string methodName, object value = null)
		{
			Engine.StartCoroutine(this, methodName, value);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// Position ignores the parent's rotation and scale, and rotation is a plain field
			// never combined with the parent's, while Unity derives both world values through
			// every parent.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Keeps the world position, as Unity does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				var worldPosition = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				else
					Engine.roots.Remove(gameObject);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				else if (gameObject.inScene)
					Engine.roots.Add(gameObject);
				position = worldPosition;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 lossyScale
		{
			get
			{
				var scale = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
				return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
			}
		}

		public void Translate(float x, float y, float z)
		{
			// Moves along world axes, while Unity's Translate(x, y, z) moves along the object's
			// own axes by default.
			position += new Vector3(x, y, z);
		}
	}
}
