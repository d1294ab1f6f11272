using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// An instance of any dragon or block prefab - any prefab the player sees in-game
	/// that is not a placeholder.
	/// </summary>
	public class GridObject : MonoBehaviour
	{
		/// <summary>
		/// Base type that Dragon.IsStranded and PlaceHolder.GetChildGridObjects look for.
		/// </summary>
		void Start ()
		{
		}
	}
}
