using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// A unique attribute for every level billboard that restarts the game
	/// with a new level when clicked.
	/// </summary>
	public class LevelBtn : MonoBehaviour 
	{
		/// <summary>
		/// The scene number to load when the user clicks the level button
		/// </summary>
		public int _level;

		void OnMouseDown ()
		{
			// _level is a scene build index, not a scene name.
			Application.LoadLevel (_level);
		}
	}
}
