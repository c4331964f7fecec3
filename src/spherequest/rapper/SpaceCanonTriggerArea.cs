/*
 * Marks the player as caught when the player stays inside this trigger while its canon is in the
 * FINISHED phase.
 */
using UnityEngine;

namespace spherequest.rapper {
	public class SpaceCanonTriggerArea : MonoBehaviour {
		public SpaceCanon spaceCanon;
		
		private void OnTriggerStay(Collider col) {
			if(spaceCanon.State != SpaceCanonState.FINISHED) {
				return;
			}
			
			// Catch player
			if(col.gameObject.tag.Equals(GameTags.TAG_PLAYER)) {
				spaceCanon.PlayerCatched = true;
			}
		}
	}
}
