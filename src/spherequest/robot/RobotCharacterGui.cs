/*
 * A component class with no members of its own.
 */
using UnityEngine;

namespace spherequest.robot {
	public class RobotCharacterGui : MonoBehaviour {
	}
}
