/*
 * The character kinds ALIEN, ROBOT and RAPPER, plus a separate NONE value.
 */
using UnityEngine;

namespace spherequest.common {
	public enum CharacterType {
		ALIEN, ROBOT, RAPPER, NONE
	};
}
