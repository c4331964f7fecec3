/*
 * Level lifecycle states, running from init through running and paused to finished.
 */
namespace spherequest.common.level {
	public enum LevelState {
		INIT, RUNNING, PAUSED, FINISHED
	};
}
