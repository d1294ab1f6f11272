using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// A billboard back to the main menu when it's clicked.
	/// </summary>
	public class HomeBtn : MonoBehaviour 
	{
		private void OnMouseDown ()
		{
			// Scene 0 is the first scene in the build, used here as the main menu.
			Application.LoadLevel (0);
		}
	}
}
