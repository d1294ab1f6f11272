using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// The pop effect animation displayed when a block is destroyed.
	/// </summary>
	public class PopEffect : MonoBehaviour
	{
		/// <summary>
		/// Destroys itself when the animation is complete.
		/// </summary>
		private void Update ()
		{
			// Checked every frame; once no ParticleRenderer remains here or in any child, the
			// whole effect is removed.
			if (GetComponentsInChildren< ParticleRenderer> ().Length == 0)
			{
				Destroy (gameObject);
			}
		}
	}
}
