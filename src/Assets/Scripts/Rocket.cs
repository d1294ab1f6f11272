using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// The ball in the cannon.  It waits until the player clicks it, then flies up,
	/// smashing the blocks it hits (see DestructibleBlock), and destroys itself.
	/// Its object carries the tag "Rocket".
	/// </summary>
	public class Rocket : MonoBehaviour
	{
		private bool _hasFired = false;
		private float _speed = 0.5f;
		private float _lifeTime = 3f;

		/// <summary>
		/// Fires the rocket.
		/// </summary>
		private void OnMouseDown ()
		{
			_hasFired = true;
			// Destroys itself _lifeTime (3) seconds after the click, hit or not.
			Destroy (gameObject, _lifeTime);
		}

		/// <summary>
		/// Move up once fired.
		/// </summary>
		private void Update ()
		{
			if (_hasFired)
			{
				// A fixed 0.5 units per Update, not per second: the frame's length doesn't change
				// it.
				transform.Translate (Vector3.up * _speed);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the rocket waits to be fired.
		/// </summary>
		public bool IsActive
		{
			get
			{
				return !_hasFired;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the rocket has been fired.
		/// </summary>
		public bool HasFired
		{
			get
			{
				return _hasFired;
			}
		}
	}
}
