/*
 * Player event callbacks built on IEventSystemHandler, so ExecuteEvents can target them;
 * asGameObject returns the receiver's object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace spherequest.common.events {
	public interface IPlayerEventTarget : IEventSystemHandler {
		void jump();
		void die();
		void obstacleHit();
		void dodgeLeft();
		void dodgeRight();
		GameObject asGameObject();
	}
}
