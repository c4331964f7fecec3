/*
 * A switch for DoorMechanism. When the player collides with it, it marks itself activated, shows
 * its activated object, hides itself and asks the door to check all triggers. Any other colliding
 * object only logs a warning.
 */
using UnityEngine;

namespace spherequest.rapper {
	public class DoorTrigger : MonoBehaviour {
		public DoorMechanism door;
		public GameObject triggerActivated;

		// internal triggered flag
		private bool activated = false;

		private void Start() {
			if(door == null)
				Debug.LogError(this.gameObject.name + " [DoorTrigger]: Door object is null!");

			this.setState ( false );
		}

		private void OnCollisionEnter(Collision coll) {
			if(coll.gameObject.tag.Equals(GameTags.TAG_PLAYER)) {
				Debug.Log(this.gameObject.name + " [DoorTrigger]: Trigger activated!");

				// The state has to change before the door is told, so that the door's check
				// already counts this trigger as activated.
				this.setState( true );

				// inform up da door
				door.onTriggerActivated();
			} 
			else {
				Debug.LogWarning(this.gameObject.name + " [DoorTrigger]: Collision with unknown object " + coll.gameObject.name );
			}
		}

		private void setState( bool isTriggered ) {
			if(triggerActivated != null)
				triggerActivated.SetActive( isTriggered );

			// Once this object is deactivated it gets no more collisions, so a trigger fires once
			// until it is reactivated.
			this.gameObject.SetActive( !isTriggered );

			activated = isTriggered;
		}

		public bool isActivated() {
			return activated;
		}
	}
}
