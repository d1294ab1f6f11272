using UnityEngine;

namespace DragonRescue3D
{
	[ExecuteInEditMode]
	public class PlaceHolder : MonoBehaviour
	{	
		/// <summary>
		/// If not specified any other way, the placeholder is made not editable in the
		/// Inspector UI so the designers don't accidentally make changes to it.
		/// </summary>
		void Start ()
		{
			// OR keeps any hide flags already set, and this runs in the editor too.
			gameObject.hideFlags = gameObject.hideFlags | HideFlags.NotEditable;
		}
		
		/// <summary>
		/// Render the block icon in the Edit GUI.
		/// </summary>
		void OnDrawGizmos ()
		{
			// The icon is looked up in the project's Gizmos folder; true lets it scale with
			// distance.
			Gizmos.DrawIcon(transform.position, "PlaceholderGizmo.png", true);
		}
		
		/// <summary>
		/// Gets all children grid objects.
		/// </summary>
		/// <returns>
		/// All children prefabs of the type GridObject.
		/// </returns>
		public GridObject[] GetChildGridObjects ()
		{
			// Includes a GridObject on this object itself, and skips inactive children.
			return GetComponentsInChildren< GridObject> ();			
		}
	}
}
