/*
 * Tag strings that collision and trigger handlers compare against GameObject.tag. Each one must
 * exactly match a tag defined in the Unity project.
 */
using UnityEngine;

public static class GameTags {
	public const string TAG_WORLD = "World";
	public const string TAG_PLAYER = "Player";
	public const string TAG_WAY = "Way";
	public const string TAG_ELECTRON = "Electron";
	public const string TAG_OBSTACLE = "Obstacle";
	public const string TAG_POLICE_ATTACK_ZONE = "PoliceAttack";
	public const string TAG_RAPPER_KAMIKAZE_ON = "KamikazeOn";
	public const string TAG_RAPPER_KAMIKAZE_OFF = "KamikazeOff";
}
