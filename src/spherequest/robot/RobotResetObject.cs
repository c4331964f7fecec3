using UnityEngine;
using spherequest.common.level;

namespace spherequest.robot {
	/// <summary>
	/// A reset hazard for the robot level. A player who touches it first sends any carried electron
	/// back to its area, then gets the base reset handling.
	/// </summary>
	public class RobotResetObject : ResetObject {

		public override void OnCollisionEnter(Collision col) {
			if (col.gameObject.tag.Equals (GameTags.TAG_PLAYER)) {
				RobotCharacter player = col.gameObject.GetComponent<RobotCharacter>();
				if(player.ElectronCollected) {
					// relase electron
					player.ResetElectron();
				}
				
				base.OnCollisionEnter(col);
			}
		}
	}
}
