/*
 * Drives the game's behaviours as the host would. Each test builds levels with Level, starts them
 * with a zero-length Engine.Frame, sends click, collision or hover messages by hand and steps the
 * clock in whole seconds. It reads results back through FindObjectsOfType, which sees only active
 * objects, and through null checks that hold once an object is destroyed. The scene, clock,
 * PlayerPrefs and the Application and AudioListener fields are static, so parallel runs are off,
 * and the constructor, run before each test, empties the scene and PlayerPrefs.
 */
using System.Linq;
using Assets.Plugins.SmartLevelsMap.Scripts.DragonRescue3D;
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

		private static T[] Found<T> () where T : Component
		{
			return Object.FindObjectsOfType (typeof (T)).Cast<T> ().ToArray ();
		}

		/// <summary>
		/// Runs the four seconds that the manager waits after a move and gives the end message, if one came.
		/// </summary>
		private static EndLvlMsg EndMessage ()
		{
			// The third second must still show no message, so one that comes early fails the test.
			// The fourth must bring it; SingleOrDefault gives null when none came and throws if
			// two did.
			for (int second = 0; second < 3; second++)
			{
				Engine.Frame (1f);
			}
			Assert.Empty (Found<EndLvlMsg> ());
			Engine.Frame (1f);
			return Found<EndLvlMsg> ().SingleOrDefault ();
		}

		private static bool ScoreShownAt (Vector3 position)
		{
			// A score pop-up is told from the board by having a TextMesh without a ScoreBoard;
			// Vector3 equality is exact on each coordinate.
			return Found<TextMesh> ().Any (text => text.GetComponent<ScoreBoard> () == null && text.transform.position.Equals (position));
		}

		[Fact]
		public void ClickingABlockPopsItsGroup ()
		{
			Level level = Play ("rb", "rr");
			// With rows "rb" over "rr", the top-left red touches both bottom reds. One click is
			// expected to destroy all three, with one pop and score at the clicked block, while
			// the lone blue survives its own click.
			GameObject red = level.Cells [0, 1], blue = level.Cells [1, 1];
			red.SendMessage ("OnMouseDown");
			Assert.True (red == null && level.Cells [0, 0] == null && level.Cells [1, 0] == null);
			Assert.Equal (red.transform.position, Found<PopEffect> ().Single ().transform.position);
			Assert.True (ScoreShownAt (red.transform.position));
			blue.SendMessage ("OnMouseDown");
			Assert.False (blue == null);
			Assert.Single (Found<PopEffect> ());
		}

		[Fact]
		public void TheRocketFliesAndSmashesTheBlocksItHits ()
		{
			Level level = Play ("r", "b");
			Rocket rocket = level.Manager.Rocket.GetComponent<Rocket> ();
			// Level places the rocket at y 0, and one Update moves it up by 0.5 before the frame's
			// clock step.
			float startHeight = rocket.transform.position.y;
			rocket.gameObject.SendMessage ("OnMouseDown");
			Assert.True (rocket.HasFired && !rocket.IsActive);
			Engine.Frame (1f);
			Assert.True (rocket.transform.position.y > startHeight);
			level.Cells [0, 1].SendMessage ("OnCollisionEnter", new Collision (level.Cells [0, 0]));
			level.Cells [0, 0].SendMessage ("OnCollisionEnter", new Collision (rocket.gameObject));
			Assert.False (level.Cells [0, 1] == null);
			Assert.True (level.Cells [0, 0] == null);
			Assert.Single (Found<PopEffect> ());
			Assert.False (ScoreShownAt (level.Cells [0, 0].transform.position));
			// The click scheduled the rocket's removal three seconds on. After this frame two
			// seconds have passed and after the next three, so only then is it gone.
			Engine.Frame (1f);
			Assert.False (rocket == null);
			Engine.Frame (1f);
			Assert.True (rocket == null);
		}

		[Fact]
		public void ADragonThatReachesTheFloorIsSaved ()
		{
			Level level = Play ("d.", "rr");
			// The dragon on two reds is expected to start stranded. Touching a block doesn't save
			// it; popping the reds frees it, so the floor can.
			Dragon dragon = level.Cells [0, 1].GetComponent<Dragon> ();
			Assert.True (dragon.IsStranded);
			dragon.gameObject.SendMessage ("OnCollisionEnter", new Collision (level.Cells [1, 0]));
			Assert.False (dragon == null);
			level.Cells [1, 0].SendMessage ("OnMouseDown");
			Assert.False (dragon.IsStranded);
			dragon.gameObject.SendMessage ("OnCollisionEnter", new Collision (level.Floor));
			Assert.True (dragon == null);
			Assert.Single (Found<DragonSavedEffect> ());
			Assert.True (ScoreShownAt (dragon.transform.position));
		}

		[Fact]
		public void SavingEveryDragonWinsTheLevel ()
		{
			Level level = Play ("rr");
			TextMesh scoreBoard = Found<ScoreBoard> ().Single ().GetComponent<TextMesh> ();
			Assert.Equal ("0", scoreBoard.text);
			level.Manager.AddScore (6000);
			// LevelNumber is changed after the start, so the stars are expected under "Level3";
			// 6000 lies between the 5000 and 10000 bounds that TheScoreGivesTheStars checks, so
			// two stars.
			level.Manager.LevelNumber = 3;
			Assert.Equal ("6000", scoreBoard.text);
			level.Cells [0, 0].SendMessage ("OnMouseDown");
			EndLvlMsg message = EndMessage ();
			Assert.Equal ("You Win", message.GetComponent<TextMesh> ().text);
			Assert.True (message.NextLevelBtn.activeSelf);
			Assert.False (message.RestartLevelBtn.activeSelf);
			Assert.False (level.Manager.audio.isPlaying);
			Assert.Equal (2, PlayerPrefs.GetInt ("Level3"));
		}

		[Fact]
		public void TheScoreGivesTheStars ()
		{
			Assert.Equal (1, StarsFor (4999));
			Assert.Equal (2, StarsFor (5000));
			Assert.Equal (3, StarsFor (10000));
		}

		private static int StarsFor (int score)
		{
			// StarsFor runs three times within one test, so it clears the scene and PlayerPrefs
			// itself; the constructor does that only once per test.
			Application.LoadLevel (0);
			PlayerPrefs.DeleteAll ();
			Level level = Play ("rr");
			level.Manager.AddScore (score);
			level.Cells [0, 0].SendMessage ("OnMouseDown");
			EndMessage ();
			return PlayerPrefs.GetInt ("Level" + level.Manager.LevelNumber);
		}

		[Fact]
		public void NoMatchingBlockLeftLosesTheLevel ()
		{
			Level level = Play ("d.", "bb", "rr");
			Object.Destroy (level.Manager.Rocket);
			level.Cells [0, 0].SendMessage ("OnMouseDown");
			Assert.Null (EndMessage ());
			Application.LoadLevel (0);
			// In this single column, popping the two reds leaves a lone blue, yet no message is
			// expected while the rocket remains. Once the rocket is destroyed, UpdateStatus is
			// expected to give the loss.
			level = Play ("d", "b", "r", "r");
			level.Cells [0, 0].SendMessage ("OnMouseDown");
			Assert.Null (EndMessage ());
			Object.Destroy (level.Manager.Rocket);
			level.Manager.UpdateStatus ();
			EndLvlMsg message = EndMessage ();
			Assert.Equal ("Game Over!\n1 dragons", message.GetComponent<TextMesh> ().text);
			Assert.True (message.RestartLevelBtn.activeSelf);
			Assert.False (message.NextLevelBtn.activeSelf);
		}

		[Fact]
		public void TheSoundPreferenceMutesTheGame ()
		{
			AudioListener.pause = false;
			// With no stored sound preference the level is expected to start muted, though its
			// music plays. The preference set to on is kept in PlayerPrefs across LoadLevel and
			// unmutes the next level at its start.
			GamePlayManager manager = Play ("r").Manager;
			Assert.True (AudioListener.pause);
			Assert.True (manager.audio.isPlaying && manager.audio.clip == manager._backgroundMusic);
			manager.ActivateSounds (true);
			Assert.True (manager.IsSoundActive && !AudioListener.pause && PlayerPrefs.GetInt ("DragonRescue3D.Sound") == 1);
			manager.ActivateSounds (false);
			Assert.True (!manager.IsSoundActive && AudioListener.pause && PlayerPrefs.GetInt ("DragonRescue3D.Sound") == 0);
			manager.ActivateSounds (true);
			Application.LoadLevel (0);
			AudioListener.pause = true;
			Play ("r");
			Assert.False (AudioListener.pause);
		}

		/// <summary>
		/// Clicks a new button of type T in level loadedLevel and gives the level loaded then, or -1 if none was.
		/// </summary>
		private static int LevelAfterClick<T> (int loadedLevel) where T : MonoBehaviour, new ()
		{
			// LoadLevel empties the scene before the button is made, so a click that loads a level
			// removes the button, and button == null shows that a load happened; QuitBtn loads
			// none and gives -1.
			Application.LoadLevel (loadedLevel);
			GameObject button = new GameObject ("Button");
			button.AddComponent<T> ();
			button.SendMessage ("OnMouseDown");
			return button == null ? Application.loadedLevel : -1;
		}

		[Fact]
		public void TheBillboardButtonsLoadTheirLevels ()
		{
			// Levels run 0 to 2, and NextLvlBtn on the last one is expected to go back to 0. The
			// constructor resets neither levelCount nor isPlaying, so they keep the values this
			// test sets.
			Application.levelCount = 3;
			Assert.Equal (2, LevelAfterClick<NextLvlBtn> (1));
			Assert.Equal (0, LevelAfterClick<NextLvlBtn> (2));
			Assert.Equal (0, LevelAfterClick<HomeBtn> (2));
			Assert.Equal (1, LevelAfterClick<ReplayLvlBtn> (1));
			Assert.Equal (1, LevelAfterClick<RestartBtn> (1));
			Assert.Equal (-1, LevelAfterClick<QuitBtn> (1));
			Assert.False (Application.isPlaying);
			LevelBtn levelBtn = new GameObject ("LevelBtn").AddComponent<LevelBtn> ();
			levelBtn._level = 2;
			levelBtn.gameObject.SendMessage ("OnMouseDown");
			Assert.Equal (2, Application.loadedLevel);
		}

		[Fact]
		public void HoveringAButtonGrowsItAndPlaysItsSound ()
		{
			GameObject button = new GameObject ("Button");
			button.AddComponent<AudioSource> ();
			button.AddComponent<BtnHover> ();
			button.transform.localScale = new Vector3 (10f, 10f, 10f);
			button.SendMessage ("OnMouseEnter");
			Assert.True (button.GetComponent<AudioSource> ().isPlaying);
			Assert.Equal (new Vector3 (11f, 11f, 11f), button.transform.localScale);
			button.SendMessage ("OnMouseExit");
			Assert.Equal (new Vector3 (10f, 10f, 10f), button.transform.localScale);
		}

		[Fact]
		public void TheLineOfSiteRisesUntilTheRocketFires ()
		{
			Level level = Play ("r");
			LineOfSite line = Found<LineOfSite> ().Single ();
			float height = line.transform.position.y;
			// The line is expected one _speed above its start after the first half-second and one
			// _speed below it after the second. It should be gone one frame after the rocket is
			// clicked.
			Engine.Frame (0.5f);
			Assert.Equal (height + line._speed, line.transform.position.y);
			Engine.Frame (0.5f);
			Assert.Equal (height - line._speed, line.transform.position.y);
			level.Manager.Rocket.SendMessage ("OnMouseDown");
			Engine.Frame (0.5f);
			Assert.True (line == null);
		}

		[Fact]
		public void TheEffectsEndByThemselves ()
		{
			DragonSavedEffect saved = new GameObject ("DragonSaved").AddComponent<DragonSavedEffect> ();
			// The saved effect is expected to rise, then go on the third one-second frame after it
			// starts. The pop stays while its Particles child exists and goes the frame after the
			// child is destroyed.
			Engine.Frame (1f);
			Assert.True (saved.transform.position.y > 0f);
			Engine.Frame (1f);
			Assert.False (saved == null);
			Engine.Frame (1f);
			Assert.True (saved == null);
			PopEffect pop = new GameObject ("Pop").AddComponent<PopEffect> ();
			GameObject particles = new GameObject ("Particles");
			particles.AddComponent<ParticleRenderer> ();
			particles.transform.parent = pop.transform;
			Engine.Frame (1f);
			Assert.False (pop == null);
			Object.Destroy (particles);
			Engine.Frame (1f);
			Assert.True (pop == null);
		}

		[Fact]
		public void TheEditorObjectsAreNotEditableAndHoldTheirGrid ()
		{
			PlaceHolder placeHolder = new GameObject ("PlaceHolder").AddComponent<PlaceHolder> ();
			MonoBehaviour[] editorObjects = { placeHolder, new GameObject ("Background").AddComponent<Background> (), new GameObject ("Container").AddComponent<Container> () };
			GridObject dragon = new GameObject ("Dragon").AddComponent<Dragon> (), block = new GameObject ("Block").AddComponent<DestructibleBlock> ();
			dragon.transform.parent = placeHolder.transform;
			// Setting parent appends to the parent's child list, so GetChildGridObjects is
			// expected to give them in the order they were attached.
			block.transform.parent = placeHolder.transform;
			Engine.Frame (0f);
			Assert.All (editorObjects, editorObject => Assert.Equal (HideFlags.NotEditable, editorObject.gameObject.hideFlags));
			Assert.Equal (new[] { dragon, block }, placeHolder.GetChildGridObjects ());
		}
	}
}
