/*
 * Moves an electron around inside its ElectronArea. Start places it at the area's position and
 * registers it with the area. While the electron is not collected, each FixedUpdate checks whether
 * its collider contains the waypoint. If so, it picks a random point inside the area's bounds
 * shrunk by internalBorder. Either way it turns toward the waypoint and moves forward. Collected
 * hides it, Released shows it after delivery, and Reset makes it free again in its current area.
 */
using System;

using UnityEngine;

namespace spherequest.robot {
	[RequireComponent (typeof (Animation))]
	[RequireComponent (typeof (SphereCollider))]
	public class Electron : MonoBehaviour {
		private const float TURN_SPEED = 2.0f;
		private const float SPEED = 2.0f;

		public ElectronArea area;

		private ElectronState state;
		public string animationName;

		private Vector3 currentWaypoint;
		
		public ElectronState State {
			get {
				return state;
			}
		}

		private void Start() {
			this.gameObject.transform.position = this.area.gameObject.transform.position;
			// The waypoint starts at the electron's own position, so the first FixedUpdate counts
			// it as reached and picks a random one.
			this.currentWaypoint = transform.position;

			area.Electron = this;
		}
		
		private void FixedUpdate () {
		    if(state == ElectronState.COLLECTED) {
		    	return;
		    }
		    
		    if(this.transform.collider.bounds.Contains (currentWaypoint)) {
		    	// select a new random position
		    	float lowBound = this.area.gameObject.collider.bounds.min.x + area.internalBorder;
		    	float highBound = this.area.gameObject.collider.bounds.max.x - area.internalBorder;
		    	
		    	float x = UnityEngine.Random.Range(lowBound, highBound);
		    	
		    	lowBound = this.area.gameObject.collider.bounds.min.y + area.internalBorder;
		    	highBound = this.area.gameObject.collider.bounds.max.y - area.internalBorder;
		    	
		    	float y = UnityEngine.Random.Range(lowBound, highBound);
		    	
		    	lowBound = this.area.gameObject.collider.bounds.min.z + area.internalBorder;
		    	highBound = this.area.gameObject.collider.bounds.max.z - area.internalBorder;
		    	
		    	float z = UnityEngine.Random.Range(lowBound, highBound);
		    	
		    	this.currentWaypoint = new Vector3(x, y, z);
		    }
		    
		    // Determine which direction to rotate towards
		    Vector3 targetDir = this.currentWaypoint - transform.position;
		    
		    // Turning only part of the way each step makes the electron curve toward the waypoint,
		    // because it always moves along its own forward axis.
		    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetDir), TURN_SPEED * Time.deltaTime);

		    // target step
		    transform.Translate (new Vector3 (0, 0, SPEED * Time.deltaTime));
		}
		
		private void Update() {
			this.animation.Play(this.animationName);
		}
		
		public ElectronArea Area {
			get {return area;}
			set {
				area = value;
				// Setting the waypoint to the current position forces a new random waypoint inside
				// the new area on the next FixedUpdate.
				currentWaypoint = this.transform.position;
			}
		}
		
		public void Collected() {
			state = ElectronState.COLLECTED;
			this.gameObject.SetActive(false);
		}
		
		public void Released() {
			state = ElectronState.RELEASED;
			this.gameObject.SetActive(true);
		}
		
		public void Reset() {
			// RobotCharacter hides the area object when it collects the electron, so the area has
			// to be shown again here.
			area.gameObject.SetActive(true);

			transform.position = this.area.transform.position;

			area.Electron = this;

			state = ElectronState.FREE;
			this.gameObject.SetActive(true);
		}
	}
}
