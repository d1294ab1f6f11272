using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace DragonRescue3D.Tests
{
	/// <summary>
	/// Builds small levels from the game's classes and drives them as the host does.
	/// </summary>
	public class GameTests
	{
		public GameTests ()
		{
			Application.LoadLevel (0);
			PlayerPrefs.DeleteAll ();
		}

		private static GameObject Block (string colour, float x, float y, GameObject pop, GameObject score)
		{
			GameObject block = new GameObject (colour);
			block.tag = colour;
			block.transform.position = new Vector3 (x, y, 0f);
			DestructibleBlock destructibleBlock = block.AddComponent<DestructibleBlock> ();
			destructibleBlock._popPrefab = pop;
			destructibleBlock._scoreAdditionPrefab = score;
			return block;
		}

		[Fact]
		public void ClickingABlockPopsItsGroup ()
		{
			GameObject pop = new GameObject ("Pop"), score = new GameObject ("Score");
			pop.SetActive (false);
			score.SetActive (false);
			GameObject manager = new GameObject ("GamePlayManager");
			manager.transform.position = new Vector3 (0f, 10f, 0f);
			manager.AddComponent<AudioSource> ();
			manager.AddComponent<GamePlayManager> ();
			GameObject red = Block ("Red", 0f, 1f, pop, score), joined = Block ("Red", 0f, 0f, pop, score), blue = Block ("Blue", 1f, 1f, pop, score);
			Engine.Frame (0f);
			red.SendMessage ("OnMouseDown");
			Assert.True (red == null && joined == null);
			Assert.False (blue == null);
		}
	}
}
