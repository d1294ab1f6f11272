// Stand-in for Unity 4's engine (UnityEngine): the objects of a scene and their frames, with no
// rendering, physics simulation or editor. The host builds the scene, sends the messages and calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pending = (float due, UnityEngine.Object owner, System.Action run);

namespace UnityEngine
{
	[Flags]
	public enum HideFlags { None = 0, NotEditable = 8 }

	/// <summary>
	/// Everything in a scene; a destroyed object equals null.
	/// </summary>
	public class Object
	{
		public string name;
		public HideFlags hideFlags;
		internal bool _destroyed;

		public static bool operator == (Object a, Object b)
		{
			return ReferenceEquals (a, b) || !IsAlive (a) && !IsAlive (b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return base.Equals (other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		private static bool IsAlive (Object obj)
		{
			return !ReferenceEquals (obj, null) && !obj._destroyed;
		}

		private static GameObject GameObjectOf (Object obj)
		{
			return obj as GameObject ?? ((Component) obj).gameObject;
		}

		/// <summary>
		/// Copies original's object with its components and children into the scene, active, at position;
		/// references among the copied objects point to their copies.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = GameObjectOf (original);
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = source.Copy (null, position - source.transform.position, copies);
			copy.SetActive (true);
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (!(pair.Key is Component) || pair.Key is Transform)
				{
					continue;
				}
				for (Type type = pair.Key.GetType (); type != typeof (MonoBehaviour) && type != typeof (Component); type = type.BaseType)
				{
					// Every field, non-serialized private ones too, is copied here; Unity copies
					// only serialized fields.
					foreach (FieldInfo field in type.GetFields (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue (pair.Key);
						Object copied;
						field.SetValue (pair.Value, value is Object && copies.TryGetValue ((Object) value, out copied) ? copied : value);
					}
				}
			}
			return copies [original];
		}

		/// <summary>
		/// Takes the object, with its children, out of the scene now or after that many seconds of frames.
		/// </summary>
		public static void Destroy (Object obj, float seconds = 0f)
		{
			if (seconds > 0f)
			{
				Engine.Schedule (obj, seconds, () => Destroy (obj));
				return;
			}
			// Without a delay the object leaves the scene at once here; Unity destroys it after
			// the current frame's updates.
			GameObject gameObject = GameObjectOf (obj);
			gameObject.transform.parent = null;
			gameObject.Remove ();
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object> ();
			foreach (GameObject gameObject in GameObject._scene)
			{
				if (gameObject.activeInHierarchy)
				{
					found.AddRange (gameObject._components.FindAll (type.IsInstanceOfType));
				}
			}
			return found.ToArray ();
		}

		public static Object FindObjectOfType (Type type)
		{
			Object[] found = FindObjectsOfType (type);
			return found.Length > 0 ? found [0] : null;
		}
	}

	/// <summary>
	/// An object of the scene: a Transform and the components added to it. One made with
	/// SetActive (false) is a prefab: it gets no messages and nothing finds it.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal static List<GameObject> _scene = new List<GameObject> ();
		internal List<Component> _components = new List<Component> ();
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = Add (new Transform ());
			_scene.Add (this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			return Add (new T ());
		}

		private T Add<T> (T component) where T : Component
		{
			component.gameObject = this;
			_components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return (T) GetComponent (typeof (T));
		}

		public Component GetComponent (Type type)
		{
			return _components.Find (type.IsInstanceOfType);
		}

		/// <summary>
		/// Calls the named method, public or private, on each MonoBehaviour of an active object.
		/// </summary>
		public void SendMessage (string methodName, params object[] value)
		{
			if (activeInHierarchy)
			{
				// A message that nothing receives is dropped silently here; by default Unity logs
				// an error for it.
				foreach (Component component in _components)
				{
					if (component is MonoBehaviour)
					{
						Engine.Call (component, methodName, value);
					}
				}
			}
		}

		internal GameObject Copy (Transform parent, Vector3 offset, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject (name);
			copies [this] = copy;
			copies [transform] = copy.transform;
			copy.tag = tag;
			copy.hideFlags = hideFlags;
			copy.SetActive (activeSelf);
			copy.transform.position = transform.position + offset;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = parent;
			foreach (Component component in _components)
			{
				if (!(component is Transform))
				{
					copies [component] = copy.Add ((Component) Activator.CreateInstance (component.GetType ()));
				}
			}
			foreach (Transform child in transform._children)
			{
				child.gameObject.Copy (copy.transform, offset, copies);
			}
			return copy;
		}

		internal void Remove ()
		{
			_destroyed = true;
			_scene.Remove (this);
			foreach (Component component in _components)
			{
				component._destroyed = true;
			}
			foreach (Transform child in transform._children)
			{
				child.gameObject.Remove ();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource> (); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody> (); }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public Component GetComponent (Type type)
		{
			return gameObject.GetComponent (type);
		}

		/// <summary>
		/// The components of type T on this object and all its descendants.
		/// </summary>
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			List<T> found = new List<T> (gameObject._components.OfType<T> ());
			foreach (Transform child in transform._children)
			{
				found.AddRange (child.GetComponentsInChildren<T> ());
			}
			return found.ToArray ();
		}
	}

	public class Transform : Component
	{
		internal List<Transform> _children = new List<Transform> ();
		private Transform _parent;
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Quaternion rotation;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
				{
					_parent._children.Remove (this);
				}
				_parent = value;
				if (value != null)
				{
					value._children.Add (this);
				}
			}
		}

		public void Translate (Vector3 translation)
		{
			position = position + translation;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool _started;

		/// <summary>
		/// Runs the named IEnumerator method up to its first yield; a yielded WaitForSeconds resumes it
		/// after that many seconds of frames, anything else the next frame.
		/// </summary>
		public void StartCoroutine (string methodName)
		{
			Resume ((IEnumerator) Engine.Call (this, methodName));
		}

		private void Resume (IEnumerator routine)
		{
			if (routine.MoveNext ())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				Engine.Schedule (this, wait == null ? 0f : wait._seconds, () => Resume (routine));
			}
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.Schedule (this, time, () => {
				Engine.Call (this, methodName);
				InvokeRepeating (methodName, repeatRate, repeatRate);
			});
		}
	}

	/// <summary>
	/// The host's side of the engine: it runs the scene one frame at a time.
	/// </summary>
	public static class Engine
	{
		private static float _time;
		private static List<Pending> _pending = new List<Pending> ();

		/// <summary>
		/// Each behaviour of an active object that has not started gets Awake, then Start; then every
		/// active behaviour gets Update; then the clock moves on by deltaTime and what falls due runs.
		/// </summary>
		public static void Frame (float deltaTime)
		{
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType (typeof (MonoBehaviour)))
			{
				// Awake runs here only at the first frame after creation; Unity calls it as an
				// active object is created.
				if (!behaviour._started && !behaviour._destroyed)
				{
					behaviour._started = true;
					Call (behaviour, "Awake");
					Call (behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType (typeof (MonoBehaviour)))
			{
				if (!behaviour._destroyed)
				{
					Call (behaviour, "Update");
				}
			}
			_time += deltaTime;
			Predicate<Pending> isDue = pending => pending.due <= _time;
			List<Pending> due = _pending.FindAll (isDue);
			_pending.RemoveAll (isDue);
			foreach (Pending pending in due)
			{
				if (!pending.owner._destroyed)
				{
					pending.run ();
				}
			}
		}

		internal static void Schedule (Object owner, float delay, Action run)
		{
			_pending.Add ((_time + delay, owner, run));
		}

		internal static object Call (object target, string methodName, params object[] args)
		{
			for (Type type = target.GetType (); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null)
				{
					return method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
				}
			}
			return null;
		}
	}
}
