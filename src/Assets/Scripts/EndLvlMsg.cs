using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// When the user wins or loses a Dragon Rescue 3D level, this script instance is
	/// displayed to provide a message to the user.
	/// </summary>
	public class EndLvlMsg : MonoBehaviour 
	{
		/// <summary>
		/// This is set by the inspector: a GameObject with the NextLvlBtn attribute attached.
		/// </summary>
		public GameObject NextLevelBtn;
		/// <summary>
		/// This is set by the inspector: a GameObject with the RestartLvlBtn attribute attached.
		/// </summary>
		public GameObject RestartLevelBtn;

		/// <summary>
		/// This is set by the inspector: sound played when the level has been failed.
		/// </summary>
		public AudioClip _levelFailed;
		/// <summary>
		/// This is set by the inspector: sound played when the level has been won.
		/// </summary>
		public AudioClip _levelComplete;

		/// <summary>
		/// Instructs the EndLvlMsg instance to show a level-successful message.
		/// </summary>
		public void ShowLevelSucceeded ()
		{
			// Expects both a TextMesh and an AudioSource on this object.
			TextMesh textMesh = GetComponent (typeof (TextMesh)) as TextMesh;
			audio.clip = _levelComplete;
			audio.Play ();
			textMesh.text = "You Win";
			// Only one button is ever shown: Next after a win, Restart after a loss.
			NextLevelBtn.SetActive(true);
			RestartLevelBtn.SetActive(false);
			AdmobAd.Instance ().LoadInterstitialAd (false);
		}

		/// <summary>
		/// Instructs the EndLvlMsg instance to show a level-failed message.
		/// </summary>
		/// <param name='remainingDragons'>
		/// Remaining dragons.
		/// </param>
		public void ShowLevelFailed (int remainingDragons)
		{
			TextMesh textMesh = GetComponent (typeof (TextMesh)) as TextMesh;
			audio.clip = _levelFailed;
			audio.Play ();
			// With 3 dragons left this shows "Game Over!" and then "3 dragons" on a second line.
			textMesh.text = string.Format ("Game Over!\n{0} dragons", remainingDragons);
			AdmobAd.Instance ().LoadInterstitialAd (false);
			RestartLevelBtn.SetActive(true);
			NextLevelBtn.SetActive(false);
		}
	}
}
