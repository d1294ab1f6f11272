// Stand-in for the SmartLevelsMap plug-in: it keeps each level's stars, and draws no map.
using UnityEngine;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
	/// <summary>
	/// The levels map's record of the stars won in each level.
	/// </summary>
	public static class LevelsMap
	{
		/// <summary>
		/// Keeps the level's best star count in PlayerPrefs under "Level" + number.
		/// </summary>
		public static void CompleteLevel (int number, int starsCount)
		{
			string key = "Level" + number;
			if (starsCount > PlayerPrefs.GetInt (key))
			{
				PlayerPrefs.SetInt (key, starsCount);
			}
		}
	}
}
