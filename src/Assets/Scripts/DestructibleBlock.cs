using UnityEngine;
using System.Collections.Generic;

namespace DragonRescue3D
{
	/// <summary>
	/// When the user clicks this block, it recursively destroys all relavent 
	/// adjacent blocks (adjacent blocks that are the same color).
	/// </summary>
	public class DestructibleBlock : GridObject
	{
		private GamePlayManager _gamePlayManager;
		
		/// <summary>
		/// The pop prefab.  This is added to the container after the user clicks
		/// the block.
		/// </summary>
		public GameObject _popPrefab;
		/// <summary>
		/// The score addition prefab.  This is added to the container after the user clicks
		/// the block.
		/// </summary>
		public GameObject _scoreAdditionPrefab;
		
		void Start ()
		{
			// Looked up once; with several GamePlayManagers, only the first one found is used.
			_gamePlayManager = FindObjectOfType (typeof(GamePlayManager)) as GamePlayManager;
		}
		
		void OnMouseDown ()
		{
			IList<DestructibleBlock> adjacentBlocks = FindAdjacentBlocks ();
			// A click only counts when at least one same-tag neighbour exists, so a lone block
			// ignores clicks.
			if (adjacentBlocks.Count > 0)
			{
				// Deactivated before recursing so neighbours' raycasts no longer hit this block
				// and cannot queue it again.
				HideAndDestroyBlock ();
				foreach (DestructibleBlock block in adjacentBlocks)
				{
					block.DestroyAdjacentBlocks ();
				}
				CreatePopEffect ();
				// Score popups appear only for clicks; rocket hits create none.
				Instantiate (_scoreAdditionPrefab, transform.position, transform.rotation);
				// Lets the manager check for a win or loss once the destroyed blocks have cleared.
				_gamePlayManager.UpdateStatus ();
			}
		}
		
		/// <summary>
		/// When the ball shoots out of the cannon, it destroys any block it collides
		/// with.  The dragon scores no points for the player in this case (unlike
		/// destroying blocks by clicking them).
		/// </summary>
		/// <param name='collision'>
		/// Collision.
		/// </param>
		void OnCollisionEnter (Collision collision)
		{
			// The tag must match exactly, so other collisions leave the block in place.
			if (collision.gameObject.tag == "Rocket")
			{
				HideAndDestroyBlock ();
				CreatePopEffect ();
				_gamePlayManager.UpdateStatus ();
			}
		}
		
		/// <summary>
		/// if any matching block surrounds this one, add it to the return value list.
		/// </summary>
		/// <returns>
		/// The adjacent blocks.
		/// </returns>
		public IList<DestructibleBlock> FindAdjacentBlocks ()
		{
			IList<DestructibleBlock> matchingBlocks = new List<DestructibleBlock> ();

			// Raycast1: send the ray up
			float raycastDistance = 1.1f;
			//upper
			Ray upperRay = new Ray (transform.position, Vector3.up);
			RaycastHit[] upperHits = Physics.RaycastAll (upperRay, raycastDistance);

			// Raycast2: send the ray down
			Ray lowerRay = new Ray (transform.position, Vector3.down);
			RaycastHit[] lowerHits = Physics.RaycastAll (lowerRay, raycastDistance);

			// Raycast3: send the ray left
			Ray leftRay = new Ray (transform.position, Vector3.left);
			RaycastHit[] leftHits = Physics.RaycastAll (leftRay, raycastDistance);

			// Raycast4: send the ray right
			Ray rightRay = new Ray (transform.position, Vector3.right);
			RaycastHit[] rightHits = Physics.RaycastAll (rightRay, raycastDistance);

			// RaycastAll results are not sorted by distance; the break keeps at most one match per
			// direction, so the list holds 0 to 4 blocks.
			foreach (RaycastHit hit in upperHits) 
			{
				if (hit.transform.tag == transform.tag)
				{
					matchingBlocks.Add (hit.transform.GetComponent<DestructibleBlock> ());
					break;
				}
			}

			foreach (RaycastHit hit in lowerHits) 
			{
				if (hit.transform.tag == transform.tag)
				{
					matchingBlocks.Add (hit.transform.GetComponent<DestructibleBlock> ());
					break;
				}
			}

			foreach (RaycastHit hit in leftHits) 
			{
				if (hit.transform.tag == transform.tag)
				{
					matchingBlocks.Add (hit.transform.GetComponent<DestructibleBlock> ());
					break;
				}
			}

			foreach (RaycastHit hit in rightHits) 
			{
				if (hit.transform.tag == transform.tag)
				{
					matchingBlocks.Add (hit.transform.GetComponent<DestructibleBlock> ());
					break;
				}
			}
			
			return matchingBlocks;
		}
		
		/// <summary>
		/// Delete the block surrounding this one recursively.
		/// </summary>
		private void DestroyAdjacentBlocks ()
		{
			// Neighbours are collected first, then this block is hidden so their own searches skip
			// it; this is what makes the recursion end.
			IList<DestructibleBlock> adjacentBlocks = FindAdjacentBlocks ();
			HideAndDestroyBlock ();
			foreach (DestructibleBlock block in adjacentBlocks)
			{
				block.DestroyAdjacentBlocks ();
			}
		}
		
		// To make sure nobody tries to destroy the block multiple times
		private void HideAndDestroyBlock ()
		{
			// Deactivation takes effect at once, while Destroy waits until the end of the frame.
			gameObject.SetActive (false);
			Destroy (this.gameObject);
		}
		
		private void CreatePopEffect ()
		{
			Instantiate (_popPrefab, transform.position, transform.rotation);
		}
		
		/// <summary>
		/// Gets a value indicating whether this instance is still moving.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is moving; otherwise, <c>false</c>.
		/// </value>
		public bool IsMoving
		{
			get
			{
				// Physics puts a body to sleep once it has come to rest, so not sleeping means it
				// is still settling.
				return !rigidbody.IsSleeping ();
			}
		}
	}
}
