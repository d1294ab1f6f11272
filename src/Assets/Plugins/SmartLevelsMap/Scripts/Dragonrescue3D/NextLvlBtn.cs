using UnityEngine;
using Assets.Plugins.SmartLevelsMap.Scripts;

namespace Assets.Plugins.SmartLevelsMap.Scripts.DragonRescue3D
{
	public class NextLvlBtn : MonoBehaviour
	{
		/// <summary>
		/// Loads the next level once the player clicks the level button.
		/// </summary>
		private void OnMouseDown ()
		{
			int totalLevels = Application.levelCount;
			int nextLevel = Application.loadedLevel + 1;
			// Past the last scene in the build, wrap around to scene 0 instead of loading an index
			// that does not exist.
			if(nextLevel < totalLevels)
			{
				Application.LoadLevel (nextLevel);
			}
			else
			{
				Application.LoadLevel(0);
			}
		}

		private void GoBack()
		{
			Application.LoadLevel("demo");
		}
	}
}
