/*
 * Builds a small level out of the game's own behaviours on plain GameObjects, then plays the
 * host's part by sending by hand the messages a click or a landing would bring. The Level
 * constructor makes inactive prefabs first, then the rocket, manager, score board, floor and one
 * object per grid character. Main runs a zero-length Engine.Frame so each active behaviour gets
 * Awake and Start, clicks a block and lands the dragon on the floor. It then steps the clock a
 * second at a time until an active EndLvlMsg appears.
 */
using System;
using UnityEngine;
using Assets.Plugins.SmartLevelsMap.Scripts.DragonRescue3D;
using Object = UnityEngine.Object;

namespace DragonRescue3D.Example
{
	/// <summary>
	/// One level built from the game's classes, as a scene holds it.
	/// </summary>
	public class Level
	{
		public GamePlayManager Manager;
		public GameObject Floor;
		/// <summary>
		/// The blocks and dragons, by column and by row from the bottom.
		/// </summary>
		public GameObject[,] Cells;

		/// <summary>
		/// Builds the level from its rows, top row first: r is a red block, b a blue one,
		/// d a dragon and . nothing; the floor lies under the bottom row.
		/// </summary>
		public Level (params string[] rows)
		{
			// Prefab leaves each of these inactive, so Engine.Frame never starts it and
			// FindObjectsOfType never finds it; Object.Instantiate copies one with its components
			// and children and activates the copy.
			GameObject pop = Prefab ("Pop"), score = Prefab ("ScoreAddition"), saved = Prefab ("DragonSaved"), message = Prefab ("EndLvlMsg");
			pop.AddComponent<PopEffect> ();
			Child (pop, "Particles").AddComponent<ParticleRenderer> ();
			score.AddComponent<TextMesh> ();
			saved.AddComponent<DragonSavedEffect> ();
			message.AddComponent<TextMesh> ();
			message.AddComponent<AudioSource> ();
			// The buttons are children of the message, so Instantiate copies them too and points
			// the copy's NextLevelBtn and RestartLevelBtn fields at the copied buttons, not at
			// these.
			EndLvlMsg endLvlMsg = message.AddComponent<EndLvlMsg> ();
			endLvlMsg.NextLevelBtn = Child (message, "NextLvlBtn");
			endLvlMsg.NextLevelBtn.AddComponent<NextLvlBtn> ();
			endLvlMsg.RestartLevelBtn = Child (message, "RestartBtn");
			endLvlMsg.RestartLevelBtn.AddComponent<RestartBtn> ();
			endLvlMsg.NextLevelBtn.SetActive (false);
			endLvlMsg.RestartLevelBtn.SetActive (false);

			GameObject rocket = Place ("Rocket", -3f, 0f);
			rocket.tag = "Rocket";
			Place ("LineOfSite", -3f, 1f).AddComponent<LineOfSite> ().Rocket = rocket.AddComponent<Rocket> ();

			GameObject manager = Place ("GamePlayManager", 0f, 10f);
			manager.AddComponent<AudioSource> ();
			Manager = manager.AddComponent<GamePlayManager> ();
			Manager.LevelNumber = 1;
			Manager._msgPrefab = endLvlMsg;
			Manager._backgroundMusic = new AudioClip ();
			Manager.Rocket = rocket;
			GameObject scoreBoard = Place ("ScoreBoard", 0f, 12f);
			scoreBoard.AddComponent<TextMesh> ();
			scoreBoard.AddComponent<ScoreBoard> ();

			Floor = Place ("Floor", 0f, -1f);
			Floor.tag = "Floor";
			// As a RaycastAll box centred at (0, -1) and 100 wide, the floor spans x -50 to 50 and
			// y -1.5 to -0.5, under every column of the grid.
			Floor.transform.localScale = new Vector3 (100f, 1f, 1f);
			// The array is sized by the first row. A shorter later row throws
			// IndexOutOfRangeException, extra characters in a longer one are ignored, and an empty
			// rows array throws at rows [0].
			Cells = new GameObject [rows [0].Length, rows.Length];
			for (int y = 0; y < rows.Length; y++)
			{
				for (int x = 0; x < rows [0].Length; x++)
				{
					// The strings run top to bottom but y counts up from the bottom, so for ".d.",
					// "rbr", "rbr" the dragon is Cells [1, 2] and Cells [1, 0] is the bottom blue
					// block.
					char cell = rows [rows.Length - 1 - y] [x];
					if (cell == 'd')
					{
						Dragon dragon = Place ("Dragon", x, y).AddComponent<Dragon> ();
						dragon._savedEffectPrefab = saved;
						dragon._scoreAdditionPrefab = score;
						Cells [x, y] = dragon.gameObject;
					}
					else if (cell != '.')
					{
						// Any character other than 'd', '.' and 'r' gives a blue block; its name,
						// "Red" or "Blue", also becomes its tag.
						Cells [x, y] = Place (cell == 'r' ? "Red" : "Blue", x, y);
						Cells [x, y].tag = Cells [x, y].name;
						DestructibleBlock block = Cells [x, y].AddComponent<DestructibleBlock> ();
						block._popPrefab = pop;
						block._scoreAdditionPrefab = score;
					}
				}
			}
		}

		private static GameObject Place (string name, float x, float y)
		{
			GameObject placed = new GameObject (name);
			placed.transform.position = new Vector3 (x, y, 0f);
			return placed;
		}

		private static GameObject Prefab (string name)
		{
			GameObject prefab = new GameObject (name);
			prefab.SetActive (false);
			return prefab;
		}

		private static GameObject Child (GameObject parent, string name)
		{
			GameObject child = new GameObject (name);
			child.transform.parent = parent.transform;
			return child;
		}
	}

	/// <summary>
	/// Plays the host's part for one level: Unity, which loads the scripts from a scene, can't run here.
	/// </summary>
	public static class Program
	{
		public static void Main ()
		{
			Level level = new Level (
				".d.",
				"rbr",
				"rbr");
			Engine.Frame (0f);
			Console.WriteLine ("Blocks left: " + Object.FindObjectsOfType (typeof (DestructibleBlock)).Length);
			Console.WriteLine ("Click the blue block under the dragon");
			level.Cells [1, 0].SendMessage ("OnMouseDown");
			Console.WriteLine ("Blocks left: " + Object.FindObjectsOfType (typeof (DestructibleBlock)).Length);
			Console.WriteLine ("The dragon falls to the floor");
			GameObject dragon = level.Cells [1, 2];
			dragon.transform.position = new Vector3 (1f, 0f, 0f);
			dragon.SendMessage ("OnCollisionEnter", new Collision (level.Floor));
			EndLvlMsg message = null;
			// The loop runs at most ten one-second frames; if no message came, message stays null
			// and reading its TextMesh below throws NullReferenceException.
			for (int second = 1; message == null && second <= 10; second++)
			{
				Engine.Frame (1f);
				message = Object.FindObjectOfType (typeof (EndLvlMsg)) as EndLvlMsg;
			}
			ScoreBoard scoreBoard = Object.FindObjectOfType (typeof (ScoreBoard)) as ScoreBoard;
			Console.WriteLine ("Score: " + scoreBoard.GetComponent<TextMesh> ().text);
			Console.WriteLine (message.GetComponent<TextMesh> ().text);
			Console.WriteLine ("Stars for level 1: " + PlayerPrefs.GetInt ("Level1"));
		}
	}
}
