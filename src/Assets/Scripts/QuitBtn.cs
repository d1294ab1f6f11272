using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// A billboard button to quit the game when clicked.
	/// </summary>
	public class QuitBtn : MonoBehaviour
	{
		private void OnMouseDown ()
		{
			// Application.Quit is ignored when running inside the editor.
			Application.Quit ();
		}
	}
}
