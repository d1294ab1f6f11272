using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// The effect (and animation) performed when a dragon is removed from the canvas.
	/// </summary>
	public class DragonSavedEffect : MonoBehaviour
	{
		private AudioClip _SavedClip;
		private float _speed = 0.05f;
		private float _lifeTime = 3f;

		private void Awake ()
		{
			// Scheduled once on Awake, so the effect removes itself three seconds after it is
			// spawned.
			Destroy (gameObject, _lifeTime);
		}
		
		/// <summary>
		/// Move up slightly.
		/// </summary>
		private void Update ()
		{
			transform.Translate (Vector3.up * _speed);
		}
	}
}
