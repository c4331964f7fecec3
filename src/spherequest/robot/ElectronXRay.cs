/*
 * A component that keeps a reference to a RobotLevel.
 */
using UnityEngine;

namespace spherequest.robot {
	public class ElectronXRay : MonoBehaviour {
		public RobotLevel robotLevel;

		private void Start() {	
		}
		
		private void Update() {
		}
	}
}
