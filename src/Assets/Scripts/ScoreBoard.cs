using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// Shows the player's score for the level in its TextMesh.
	/// </summary>
	public class ScoreBoard : MonoBehaviour
	{
		/// <summary>
		/// Shows the score.
		/// </summary>
		/// <param name='score'>
		/// Score.
		/// </param>
		public void SetScore (int score)
		{
			// Needs a TextMesh on this object; without one, the next line throws.
			TextMesh textMesh = GetComponent (typeof (TextMesh)) as TextMesh;
			textMesh.text = score.ToString ();
		}
	}
}
