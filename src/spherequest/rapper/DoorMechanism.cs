/*
 * Opens a door once every linked DoorTrigger reports itself activated. The door is drawn by
 * swapping which of two objects is active: the closed one while shut, the opened one afterwards.
 * Start shows the door closed, and each trigger calls onTriggerActivated to ask for the check
 * again.
 */
using UnityEngine;

namespace spherequest.rapper {
	public class DoorMechanism: MonoBehaviour {
		public DoorTrigger[] triggers;
		public GameObject doorClosed;
		public GameObject doorOpened;

		private void Start() {
			if(doorClosed == null)
				Debug.LogError(this.gameObject.name + " [DoorMechanism]: Closed door object is null!");
			
			this.setState( false );
		}

		public void onTriggerActivated() {
			// The door opens only when this loop finds no inactive trigger. An empty array
			// therefore opens the door on the first call.
			foreach(DoorTrigger trigger in triggers) {
				if(!trigger.isActivated()) 
					return;
			}
			
			// complete if all triggers are activated
			Debug.Log(this.gameObject.name + " [DoorMechanism]: Door opened!");

			// open the door
			this.setState ( true );
		}

		private void setState( bool isDoorOpen ) {
			if(doorClosed != null)
				doorClosed.SetActive( !isDoorOpen );

			if(doorOpened != null)
				doorOpened.SetActive( isDoorOpen );
		}
	}
}
