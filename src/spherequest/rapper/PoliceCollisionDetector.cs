/*
 * An obsolete detector. It registers this object's ComputerCharacterController as pausable with
 * the level, and it reports the level failed when the player touches it.
 */
using UnityEngine;
using spherequest.common;
using spherequest.common.level.character;

namespace spherequest.rapper {
	[System.Obsolete]
	public class PoliceCollisionDetector : MonoBehaviour {
		public RapperLevel level;

		private void Start() {
			level.AddPausableObject( this.GetComponent<ComputerCharacterController>() );
		}

		[System.Obsolete]
		private void OnCollisionEnter(Collision col) {
			if (col.gameObject.tag.Equals(GameTags.TAG_PLAYER)) {
				GameMain.Instance.onLevelFailed(level);
			}
		}
	}
}
