/*
 * The action kinds an input device reports to action button listeners.
 */
namespace spherequest.common.input {
	public enum ActionButtonType {
		LOW_JUMP, JUMP, STRAFE_RIGHT, DODGE_RIGHT, STRAFE_LEFT, DODGE_LEFT, DUCK, PAUSE, BREAK, WALK
	};
}
