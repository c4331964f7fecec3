/*
 * Adds movement, jump, duck and speed change events to the player callbacks that an animation
 * receiver handles.
 */
using spherequest.common.events;

namespace spherequest.common.level.character.animation {
	public interface IAnimationEventTarget : IPlayerEventTarget {
		void walk();
		void strafeLeft();
		void strafeRight();
		void lowJump();
		void doubleJump();
		void ducking();
		void idle();
		void speedUp();
		void slowDown();
	}
}
