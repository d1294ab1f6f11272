using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// The dashed lines in the game that show where the player's ball will go if the
	/// user tries to shoot it.  The line moves up while the rocket is active, is reset
	/// to its original position periodically and is destroyed once the rocket has fired.
	/// </summary>
	public class LineOfSite : MonoBehaviour
	{
		private float _originalYPos;
		
		/// <summary>
		/// This is set by the inspector.
		/// </summary>
		public Rocket Rocket;
		/// <summary>
		/// This is set by the inspector: the speed at which the line moves.
		/// </summary>
		public float _speed = 1f;
		/// <summary>
		/// This is set by the inspector: time after the line resets its original position.
		/// </summary>
		public float _resetTime = 1f;

		/// <summary>
		/// Sets the original position of the sight line and resets it.
		/// </summary>
		void Start ()
		{
			_originalYPos = transform.position.y;
			// First reset after _resetTime seconds, then every _resetTime seconds, looping the
			// line back to its starting height.
			InvokeRepeating ("ResetPosition", _resetTime, _resetTime);
		}
		
		/// <summary>
		/// Updates the line's position.
		/// </summary>
		void Update ()
		{
			// Moves _speed units per frame while the rocket is active. Once the rocket has fired
			// and is inactive, the line is removed.
			if (Rocket.IsActive)
			{
				transform.Translate (Vector3.up * _speed);
			}
			else if (Rocket.HasFired)
			{
				Destroy (gameObject);
			}
		}
		
		/// <summary>
		/// Resets this instance's position.
		/// </summary>
		void ResetPosition ()
		{
			// Only y is restored; x and z keep their current values.
			transform.position = new Vector3 (transform.position.x, _originalYPos, transform.position.z);
		}
	}
}
