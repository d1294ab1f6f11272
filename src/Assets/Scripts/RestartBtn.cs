using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// Reloads the currently loaded level, effectively restarting the current level.
	/// </summary>
	public class RestartBtn : MonoBehaviour
	{
		private void OnMouseDown ()
		{
			// Reloads the current scene by build index, rebuilding every object and resetting the
			// score.
			Application.LoadLevel (Application.loadedLevel);
		}
	}
}
