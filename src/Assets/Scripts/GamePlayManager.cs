using UnityEngine;
using System.Collections;
using Assets.Plugins.SmartLevelsMap.Scripts;

namespace DragonRescue3D
{
	/// <summary>
	/// This instance is part of any level's Main Game hierarchy.  It handles the higher
	/// level game states of the game play - alterations to the game's score, fail the
	/// level if the player can't win, win the level, etc.
	/// </summary>
	public class GamePlayManager : MonoBehaviour
	{
		private ScoreBoard _scoreBoard;
		/// <summary>
		/// Set once a win or loss is shown, after which UpdateStatus does nothing.
		/// </summary>
		private bool _finishedLevel = false;
		/// <summary>
		/// True while a check is waiting, so repeated calls do not start overlapping checks.
		/// </summary>
		private bool _updatingStatus = false;

		/// <summary>
		/// The level number reported to the levels map
		/// </summary>
		public int LevelNumber;

		/// <summary>
		/// Unity object that contains the instance of EndLvlMsg and displays the
		/// end of level message.
		/// </summary>
		public EndLvlMsg _msgPrefab;
		/// <summary>
		/// The canvas background, music for the main - game scene
		/// </summary>
		public AudioClip _backgroundMusic;

		/// <summary>
		/// Rocket
		/// </summary>
		public GameObject Rocket;
		
		/// <summary>
		/// Initializes the game and sound mode, shows the score.
		/// </summary>
		void Start ()
		{
			// Every level start resets the stored score to 0, whether or not the key already
			// exists.
			_scoreBoard = FindObjectOfType (typeof(ScoreBoard)) as ScoreBoard;
			if (_scoreBoard != null)
			{
				if (PlayerPrefs.HasKey ("DragonRescue3D.Score"))
				{
					_scoreBoard.SetScore (0);
					PlayerPrefs.SetInt ("DragonRescue3D.Score", 0);
				}
				else
				{
					_scoreBoard.SetScore (0);
					PlayerPrefs.SetInt ("DragonRescue3D.Score", 0);
				}
			}
			
			// AudioListener.pause silences all audio in the game, not just this object's source.
			if (IsSoundActive)
			{
				AudioListener.pause = false;
			}
			else
			{
				AudioListener.pause = true;
			}
			
			this.audio.clip = _backgroundMusic;
			
			this.audio.Play();
		}
		
		public void UpdateStatus ()
		{
			// A coroutine cannot start on an inactive object. At most one check runs at a time,
			// and none run after the level ends.
			if (gameObject.activeInHierarchy && !_finishedLevel && !_updatingStatus)
			{
				StartCoroutine ("UpdateStatusCR");
			}
		}
		
		private IEnumerator UpdateStatusCR ()
		{
			_updatingStatus = true;
			
			// wait for the blocks to disappear
			yield return new WaitForSeconds (4f);
			
			// Counted after the wait, so blocks destroyed by the click and dragons that have
			// landed are already gone.
			Object[] blocks = FindObjectsOfType (typeof(DestructibleBlock));
			Object[] remainingDragons = FindObjectsOfType (typeof (Dragon));
			bool matchingBlocksRemaining = false;
			foreach (DestructibleBlock block in blocks)
			{
				if (block.FindAdjacentBlocks ().Count > 0)
				{
					matchingBlocksRemaining = true;
					break;
				}
			}

			// A win takes priority, even if matching blocks remain. A loss needs dragons left, no
			// block with a matching neighbour, at least one block, and no Rocket reference.
			if (remainingDragons.Length == 0)
			{
				// there are no remaining dragons - the level is complete
				_finishedLevel = true;
				// Uses this manager's x and y at a fixed depth of -6.5.
				Vector3 msgPos = new Vector3 (transform.position.x, transform.position.y, -6.5f);
				EndLvlMsg endLvlOptions = Instantiate (_msgPrefab, msgPos, transform.rotation) as EndLvlMsg;
				audio.Stop ();
				endLvlOptions.ShowLevelSucceeded ();

				///////////////////////////////////
				// SmartLevelsMap - level system //
				///////////////////////////////////

				int score = PlayerPrefs.GetInt("DragonRescue3D.Score", 0);
				// Stars come from the stored score: below 5000 earns 1, 5000 to 9999 earns 2,
				// 10000 and up earns 3. For example, 7200 earns 2.
				if(score < 5000)
				{
					LevelsMap.CompleteLevel(LevelNumber, 1);
				}
				
				if (score >= 5000 && score < 10000)
				{
					LevelsMap.CompleteLevel(LevelNumber, 2);
				} 
				
				if (score >= 10000)
				{
					LevelsMap.CompleteLevel(LevelNumber, 3);
				}
			}
			else if (!matchingBlocksRemaining && blocks.Length > 0 && Rocket == null)
			{
				// there are no matching blocks left showing or the ball is not active, 
				// but there are dragons remaining.  Level over
				_finishedLevel = true;
				Vector3 msgPos = new Vector3 (transform.position.x, transform.position.y, -6.5f);
				EndLvlMsg endLvlOptions = Instantiate (_msgPrefab, msgPos, transform.rotation) as EndLvlMsg;
				audio.Stop();
				endLvlOptions.ShowLevelFailed (remainingDragons.Length);
			}
			// Cleared only when a check finishes, so the next UpdateStatus can start another.
			_updatingStatus = false;
		}
		
		/// <summary>
		/// Adds the score and scores it into preferences.
		/// </summary>
		/// <param name='score'>
		/// Score.
		/// </param>
		public void AddScore (int score)
		{
			// A missing key reads as 0, so the first addition starts from zero.
			int newScore = PlayerPrefs.GetInt ("DragonRescue3D.Score") + score;
			PlayerPrefs.SetInt ("DragonRescue3D.Score", newScore);
			_scoreBoard.SetScore (newScore);
		}
		
		public void ActivateSounds (bool playSounds)
		{
			if (playSounds)
			{
				PlayerPrefs.SetInt ("DragonRescue3D.Sound", 1);
				AudioListener.pause = false;
			}
			else
			{
				PlayerPrefs.SetInt ("DragonRescue3D.Sound", 0);
				AudioListener.pause = true;
			}
		}
		
		public bool IsSoundActive
		{
			get
			{
				bool value = false;
				// A missing key reads as 0, so sound stays off until ActivateSounds(true) stores
				// 1.
				int preferenceSound = PlayerPrefs.GetInt ("DragonRescue3D.Sound");
				if(preferenceSound == 1)
				{
					value = true;
				}
				else
				{
					value = false;
				}
				return value;	
			}
		}
	}
}
