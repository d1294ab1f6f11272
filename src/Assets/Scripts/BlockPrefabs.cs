using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// A list of all the blocks in the application and the block currently being
	/// added to the level by the designer.
	/// </summary>
	[ExecuteInEditMode]
	public class BlockPrefabs : MonoBehaviour
	{
		/// <summary>
		/// The current block that will be added to the level by the designer.
		/// </summary>
		public GameObject _currentEditorBlock;
		/// <summary>
		/// The list of all available non-placeholder blocks in the game.
		/// </summary>
		public GameObject[] _blocks;
		/// <summary>
		/// The icon that shows up in the level editor when the designer needs to
		/// remove a block from the container.
		/// </summary>
		public Texture2D _eraseBlock;
		/// <summary>
		/// True if the Editor GUI should be displayed.
		/// </summary>
		public bool _editMode;
	}
}
