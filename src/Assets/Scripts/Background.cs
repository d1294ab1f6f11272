using UnityEngine;

namespace DragonRescue3D
{
	[ExecuteInEditMode]
	public class Background : MonoBehaviour
	{	
		/// <summary>
		/// If not specified any other way, the object is made not editable in the
		/// Inspector UI so the designers don't accidentally make changes to it.
		/// </summary>
		void Start ()
		{
			// OR keeps any hide flags already set, and this runs in the editor too.
			gameObject.hideFlags = gameObject.hideFlags | HideFlags.NotEditable;
		}
	}
}
