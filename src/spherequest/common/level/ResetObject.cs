/*
 * Sends a player that touches this object back to the pose it had when the level started.
 */
using UnityEngine;
using spherequest.common.level.character;

namespace spherequest.common.level {
	public class ResetObject : MonoBehaviour {

		public virtual void OnCollisionEnter(Collision col) {
			if (col.gameObject.tag.Equals(GameTags.TAG_PLAYER)) {
				col.gameObject.GetComponent<PlayerCharacterController>().ResetToStart();
			}
		}
	}
}
