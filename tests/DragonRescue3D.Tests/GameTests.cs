using DragonRescue3D.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace DragonRescue3D.Tests
{
	/// <summary>
	/// Builds small levels from the game's classes, as the example does, and drives them as the host does.
	/// </summary>
	public class GameTests
	{
		public GameTests ()
		{
			Application.LoadLevel (0);
			PlayerPrefs.DeleteAll ();
		}

		/// <summary>
		/// Builds the level of these rows (see Level) and starts it.
		/// </summary>
		private static Level Play (params string[] rows)
		{
			Level level = new Level (rows);
			Engine.Frame (0f);
			return level;
		}

		[Fact]
		public void ClickingABlockPopsItsGroup ()
		{
			Level level = Play ("rb", "r.");
			GameObject red = level.Cells [0, 1], joined = level.Cells [0, 0], blue = level.Cells [1, 1];
			red.SendMessage ("OnMouseDown");
			Assert.True (red == null && joined == null);
			Assert.False (blue == null);
		}
	}
}
