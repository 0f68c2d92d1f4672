// Stand-in for the Unity engine's runtime (not a Unity API): loads a scene (Awake and OnEnable per
// object, then Start), runs frames of 1/60 s (Start, Update, coroutines, delayed destroys), activates
// and deactivates objects, copies and destroys them, delivers messages, clicks, keys and swipes, and
// prints what a player would hear or be shown outside the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		public static TextWriter Output = Console.Out;
		public static readonly List<GameObject> roots = new List<GameObject>();
		public static bool quit;

		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static Vector3 mousePosition;
		internal static bool mouseDown;
		internal static bool mouseUp;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public double resumeTime;
			public bool done;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
		static int frame;

		static double Now
		{
			get { return frame * (double) FrameTime; }
		}

		public static void Print(string line)
		{
			Output.WriteLine(line);
		}

		public static void Load(params GameObject[] scene)
		{
			foreach (var root in roots.ToArray())
				Destroy(root);
			routines.Clear();
			destroys.Clear();
			frame = 0;
			quit = false;
			foreach (var root in scene)
			{
				roots.Add(root);
				foreach (var go in Hierarchy(root))
					go.inScene = true;
			}
			foreach (var root in scene)
				Activate(root);
			StartPending();
		}

		public static void Frame()
		{
			frame++;
			StartPending();
			foreach (var behaviour in Behaviours())
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
					Call(behaviour, "Update", null);
			foreach (var routine in routines.ToArray())
				if (!routine.done && routine.frame < frame && Now >= routine.resumeTime - 1e-4)
					Step(routine);
			routines.RemoveAll(r => r.done);
			foreach (var destroy in destroys.ToArray())
				if (Now >= destroy.Value - 1e-4)
				{
					destroys.Remove(destroy);
					Destroy(destroy.Key);
				}
			keysDown.Clear();
			mouseDown = mouseUp = false;
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
				Frame();
		}

		// A click on an active object whose collider, if it has one, is enabled; then a frame.
		public static bool Click(GameObject go)
		{
			var collider = go.GetComponent<Collider2D>();
			// An object with no collider still gets the mouse messages here, while in Unity
			// OnMouseDown and the others need a collider on the object.
			if (!go.activeInHierarchy || (collider != null && !collider.enabled))
				return false;
			foreach (var message in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
				SendMessage(go, message, null, SendMessageOptions.DontRequireReceiver);
			Frame();
			return true;
		}

		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
			Frame();
		}

		// The mouse goes down in one frame and up in the next, moved by distance pixels along x.
		public static void Swipe(float distance)
		{
			mousePosition = new Vector3(480, 320, 0);
			mouseDown = true;
			Frame();
			mousePosition.x += distance;
			mouseUp = true;
			Frame();
		}

		static IEnumerable<GameObject> Hierarchy(GameObject root)
		{
			yield return root;
			foreach (var child in root.transform.children.ToArray())
				foreach (var go in Hierarchy(child.gameObject))
					yield return go;
		}

		static List<MonoBehaviour> Behaviours()
		{
			return roots.ToArray().SelectMany(Hierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>
		/// The main camera here is the first enabled camera on an active object, in hierarchy
		/// order, while Unity's Camera.main picks the first enabled camera tagged MainCamera.
		/// </summary>
		internal static Camera FindMainCamera()
		{
			return roots.ToArray().SelectMany(Hierarchy).Where(go => go.activeInHierarchy)
				.Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null && camera.enabled);
		}

		internal static void Attach(GameObject go, Component component)
		{
			component.gameObject = go;
			component.name = go.name;
			go.components.Add(component);
			if (component is Transform)
				go.transform = (Transform) component;
		}

		static void StartPending()
		{
			foreach (var behaviour in Behaviours())
				if (!behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					Call(behaviour, "Start", null);
				}
		}

		// Awake (the first time) and OnEnable for each behaviour of an object that has become active.
		static void Activate(GameObject go)
		{
			foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!go.activeInHierarchy)
					return;
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake", null);
				}
				if (behaviour.enabled && !behaviour.onEnableCalled && go.activeInHierarchy)
				{
					behaviour.onEnableCalled = true;
					Call(behaviour, "OnEnable", null);
				}
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy)
					Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray())
				if (behaviour.onEnableCalled)
				{
					behaviour.onEnableCalled = false;
					Call(behaviour, "OnDisable", null);
				}
			foreach (var child in go.transform.children.ToArray())
				Deactivate(child.gameObject);
		}

		// An object that goes inactive stops the coroutines of its behaviours.
		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelf == value)
				return;
			bool wasActive = go.activeInHierarchy;
			go.activeSelf = value;
			if (!go.inScene)
				return;
			if (wasActive && !go.activeInHierarchy)
			{
				Deactivate(go);
				foreach (var routine in routines)
					if (!routine.owner.gameObject.activeInHierarchy)
						routine.done = true;
			}
			else if (!wasActive && go.activeInHierarchy)
				Activate(go);
		}

		internal static void EnabledChanged(Behaviour component)
		{
			var behaviour = component as MonoBehaviour;
			if (behaviour == null || !behaviour.awoken || !behaviour.gameObject.activeInHierarchy || behaviour.enabled == behaviour.onEnableCalled)
				return;
			behaviour.onEnableCalled = behaviour.enabled;
			Call(behaviour, behaviour.enabled ? "OnEnable" : "OnDisable", null);
		}

		// Messages reach every behaviour of an active object, disabled ones too.
		internal static void SendMessage(GameObject go, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray())
					received |= Call(behaviour, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		static MethodInfo FindMethod(Type type, string methodName)
		{
			for (; type != typeof(MonoBehaviour); type = type.BaseType)
			{
				var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
				if (method != null)
					return method;
			}
			return null;
		}

		// Calls a behaviour's method by name; an exception is printed, as Unity logs it, and play goes on.
		static bool Call(MonoBehaviour behaviour, string methodName, object value, Action<object> result = null)
		{
			var method = FindMethod(behaviour.GetType(), methodName);
			if (method == null)
				return false;
			try
			{
				var returned = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
				if (result != null)
					result(returned);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			return true;
		}

		static void LogException(Exception e)
		{
			Print("error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
		}

		internal static void StartCoroutine(MonoBehaviour behaviour, string methodName, object value)
		{
			if (!behaviour.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + behaviour.gameObject.name + "' is inactive!");
				return;
			}
			Call(behaviour, methodName, value, returned =>
			{
				var routine = new Routine { owner = behaviour, steps = (IEnumerator) returned };
				routines.Add(routine);
				Step(routine);
			});
		}

		// Runs a coroutine to its next yield: WaitForSeconds resumes it after that time, anything else
		// (null, WWW, which has finished downloading) in the next frame.
		static void Step(Routine routine)
		{
			try
			{
				routine.done = !routine.steps.MoveNext();
			}
			catch (Exception e)
			{
				routine.done = true;
				LogException(e);
			}
			var wait = routine.done ? null : routine.steps.Current as WaitForSeconds;
			routine.frame = frame;
			routine.resumeTime = Now + (wait == null ? 0 : wait.seconds);
		}

		// A copy of a hierarchy: each component gets the engine's state and the script's public fields,
		// and references inside the hierarchy point at the copies. Awake and OnEnable run at once.
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copy = Copy(original, copies);
			copy.name = original.name + "(Clone)";
			foreach (var pair in copies)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, copies);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var go in Hierarchy(copy))
				go.inScene = true;
			roots.Add(copy);
			if (copy.activeInHierarchy)
				Activate(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(original.name);
			copy.components.Clear();
			copy.activeSelf = original.activeSelf;
			copies[original] = copy;
			foreach (var component in original.components)
			{
				var componentCopy = (Component) Activator.CreateInstance(component.GetType());
				Attach(copy, componentCopy);
				copies[component] = componentCopy;
			}
			foreach (var child in original.transform.children)
				Copy(child.gameObject, copies).transform.parent = copy.transform;
			return copy;
		}

		static void CopyFields(object original, object copy, Dictionary<Object, Object> copies)
		{
			for (var type = original.GetType(); type != typeof(Object); type = type.BaseType)
			{
				bool engine = type.Assembly == typeof(Object).Assembly;
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var fieldType = field.FieldType;
					bool serialized = fieldType.IsValueType || fieldType == typeof(string) || typeof(Object).IsAssignableFrom(fieldType)
						|| (fieldType.IsArray && (fieldType.GetElementType().IsValueType || typeof(Object).IsAssignableFrom(fieldType.GetElementType())));
					// Only public fields of script types are copied, and fields holding lists or
					// other classes are skipped, while Unity's Instantiate also copies private
					// fields marked SerializeField and serializable lists and classes.
					if (!serialized || field.IsDefined(typeof(NonSerializedAttribute)) || (!engine && !field.IsPublic) || field.Name.Contains("gameObject") || field.Name == "parentTransform")
						continue;
					var value = field.GetValue(original);
					var array = value as Array;
					if (array != null)
					{
						array = (Array) array.Clone();
						for (int i = 0; i < array.Length; i++)
							array.SetValue(Remap(array.GetValue(i), copies), i);
						value = array;
					}
					field.SetValue(copy, Remap(value, copies));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			Object copy;
			return value is Object && copies.TryGetValue((Object) value, out copy) ? copy : value;
		}

		// Destroys an object and its children now: they go inactive, and then equal null.
		internal static void Destroy(GameObject go)
		{
			// Destruction happens at once here, while Unity's Object.Destroy waits until the end
			// of the current frame, so in Unity the object still compares non-null until then.
			if (go == null)
				return;
			if (go.activeInHierarchy)
				SetActive(go, false);
			go.transform.parent = null;
			roots.Remove(go);
			foreach (var child in Hierarchy(go))
			{
				child.destroyed = true;
				foreach (var component in child.components)
					component.destroyed = true;
			}
		}

		internal static void DestroyLater(GameObject go, float seconds)
		{
			destroys.Add(new KeyValuePair<GameObject, double>(go, Now + seconds));
		}
	}
}
