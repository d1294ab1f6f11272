using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// An instance of the dragon prefab found in the hierarchy or Unity 
	/// unpackaged prefabs folder.
	/// </summary>
	public class Dragon : GridObject
	{
		/// <summary>
		/// Displayed when the player correctly moves the dragon onto the ground.
		/// </summary>
		public GameObject _savedEffectPrefab;
		/// <summary>
		/// Displayed when the player correctly moves the dragon onto the ground.
		/// </summary>
		public GameObject _scoreAdditionPrefab;
		
		/// <summary>
		/// Dragons can only be removed from the game when they touch the floor.
		/// </summary>
		/// <param name='col'>
		/// Col.
		/// </param>
		void OnCollisionEnter (Collision col)
		{
			Transform collisionObject = col.transform;
			// Only the exact "Floor" tag counts; landing on blocks or other dragons does nothing.
			if (collisionObject.tag == "Floor")
			{
				IncrementScoreAndRemove ();
			}
		}
		
		private void IncrementScoreAndRemove ()
		{
			Instantiate (_savedEffectPrefab, transform.position, transform.rotation);
			Instantiate (_scoreAdditionPrefab, transform.position, transform.rotation);
			// Removing the dragon lets the manager's Dragon count reach zero, which wins the
			// level.
			Destroy (gameObject);
		}
		
		/// <summary>
		/// Gets a value indicating whether this instance is stranded (in the air).
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is stranded; otherwise, <c>false</c>.
		/// </value>
		public bool IsStranded
		{
			get
			{
				bool isStranded = false;
				Ray downRay = new Ray (transform.position, Vector3.down);
				// No length limit: any GridObject anywhere below returns true; only other
				// colliders or nothing below returns false.
				RaycastHit[] collisionGridObjects = Physics.RaycastAll (downRay);
				foreach (RaycastHit rayHit in collisionGridObjects)
				{
					if (rayHit.transform.GetComponent<GridObject> () != null)
					{
						isStranded = true;
						break;
					}
				}
				return isStranded;
			}
		}
	}
}
