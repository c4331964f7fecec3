/*
 * Obsolete animation clip names for the player's run, jump, idle and dodge animations.
 */
namespace spherequest.common.level.character.animation {
	[System.Obsolete]
	public static class AnimationNames {
		public const string JUMPY_RUN = "player_run";
		public const string JUMPY_JUMP = "player_jump";
		public const string JUMPY_IDLE = "player_idle";
		public const string JUMPY_DODGE = "player_dodge";
	}
}
