// Stand-in for Unity 4's engine (UnityEngine): the values, components and services that the game's
// scripts use, doing only what the scripts need of them. Nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any index but 0 or 1 gives z here; Unity throws for one outside 0 to 2.
		/// </summary>
		public float this [int index]
		{
			get { return index == 0 ? x : index == 1 ? y : z; }
		}

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3 (0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3 (-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3 (1f, 0f, 0f); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// Each active scene object is a box centred on its position, with localScale its size: the hits are
		/// the boxes that the ray enters within maxDistance, leaving out a box that holds the ray's origin.
		/// </summary>
		public static RaycastHit[] RaycastAll (Ray ray, float maxDistance = float.PositiveInfinity)
		{
			// Any active object counts as a box here; Unity hits only colliders.
			List<RaycastHit> hits = new List<RaycastHit> ();
			foreach (GameObject gameObject in GameObject._scene)
			{
				if (!gameObject.activeInHierarchy)
				{
					continue;
				}
				Transform box = gameObject.transform;
				float near = 0f, far = maxDistance;
				bool holdsOrigin = true;
				for (int axis = 0; axis < 3; axis++)
				{
					float low = box.position [axis] - box.localScale [axis] / 2f, high = low + box.localScale [axis];
					holdsOrigin &= ray.origin [axis] >= low && ray.origin [axis] <= high;
					float enter = (low - ray.origin [axis]) / ray.direction [axis], exit = (high - ray.origin [axis]) / ray.direction [axis];
					near = Math.Max (near, Math.Min (enter, exit));
					far = Math.Min (far, Math.Max (enter, exit));
				}
				if (!holdsOrigin && near <= far)
				{
					hits.Add (new RaycastHit { transform = box });
				}
			}
			return hits.ToArray ();
		}
	}

	public class Collision
	{
		public Collision (GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public bool IsSleeping ()
		{
			// Only an exactly zero velocity sleeps here; Unity uses a small energy threshold.
			return velocity.Equals (Vector3.zero);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Texture2D : Object
	{
	}

	public class ParticleRenderer : Component
	{
	}

	public class WaitForSeconds
	{
		internal float _seconds;

		public WaitForSeconds (float seconds)
		{
			_seconds = seconds;
		}
	}

	public class ExecuteInEditModeAttribute : Attribute
	{
	}

	public static class Gizmos
	{
		/// <summary>
		/// Draws nothing: there is no renderer.
		/// </summary>
		public static void DrawIcon (Vector3 center, string name, bool allowScaling)
		{
		}
	}

	/// <summary>
	/// Levels are only numbers and names here: loading one ends the current scene.
	/// </summary>
	public static class Application
	{
		public static int levelCount = 1, loadedLevel;
		public static string loadedLevelName;
		public static bool isPlaying = true;

		public static void LoadLevel (int index)
		{
			EndScene ();
			loadedLevel = index;
		}

		public static void LoadLevel (string name)
		{
			EndScene ();
			loadedLevelName = name;
		}

		private static void EndScene ()
		{
			foreach (GameObject gameObject in GameObject._scene.ToArray ())
			{
				gameObject.Remove ();
			}
		}

		public static void Quit ()
		{
			isPlaying = false;
		}
	}

	/// <summary>
	/// The player's preferences, kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> _values = new Dictionary<string, int> ();

		public static bool HasKey (string key)
		{
			return _values.ContainsKey (key);
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return _values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			_values [key] = value;
		}

		public static void DeleteAll ()
		{
			_values.Clear ();
		}
	}
}
