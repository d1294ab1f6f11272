using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// When the mouse hovers over a GameObject, this attribute plays the GameObject's
	/// audio clip (if it has one) and scales the object.
	/// </summary>
	public class BtnHover : MonoBehaviour
	{
		private Vector3 _oldScale;
		
		private void OnMouseEnter ()
		{
			if (!audio.isPlaying)
			{
				audio.Play ();
			}
			// Saved before scaling so exit restores the exact size; each enter grows the object by
			// 10%.
			_oldScale = transform.localScale;
			transform.localScale += (transform.localScale * 0.1f);
		}
		
		private void OnMouseExit ()
		{
			transform.localScale = _oldScale;
		}
	}
}
