/*
 * A sound receiver for player events, plus a notification when a level starts.
 */
using spherequest.common.events;

namespace spherequest.common.sound {
	public interface ISoundEventTarget : IPlayerEventTarget {
		void levelStart();
	}
}
