/*
 * Tells its PolicePatrol to attack a player who collides with the zone, unless that player is a
 * RapperCharacter in kamikaze mode. It tells the patrol to stop when any player leaves.
 */
using UnityEngine;

namespace spherequest.rapper {
	public class PoliceAttackZone : MonoBehaviour {
		public PolicePatrol police;
			
		public PolicePatrol Police {
			get {
				return police;
			}
		}

		private void OnCollisionEnter(Collision col) {
			if(col.gameObject.tag.Equals(GameTags.TAG_PLAYER)) {
				RapperCharacter rapper = col.gameObject.GetComponent<RapperCharacter>();

				// A player object that has no RapperCharacter component is always attacked.
				if(rapper == null || !rapper.isKamikazeMode) {
					police.attack(col.gameObject);
				}
			}
		}

		private void OnCollisionExit(Collision col) {
			if(col.gameObject.tag.Equals(GameTags.TAG_PLAYER)) {
				police.attack(null);
			}
		}
	}
}
