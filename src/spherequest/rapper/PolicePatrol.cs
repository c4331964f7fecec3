using UnityEngine;
using spherequest.common.level.character;

namespace spherequest.rapper {
	[RequireComponent (typeof (Animation))]
	public class PolicePatrol : MonoBehaviour {
		
		/// <summary>
		/// Name of the attack animation of the police
		/// </summary>
		public string attackAnimationName;

		/// <summary>
		/// Name of the run animation of the police
		/// </summary>
		public string runAnimationName;

		/// <summary>
		/// Index of the current patrol point
		/// </summary>
		public int pointIndex;

		/// <summary>
		/// Patrol points
		/// </summary>
		public GameObject[] points;

		public PlayerCharacterController controller;

		[Range(1,10)]
		public float rotationSpeed = 5;

		/// <summary>
		/// distance when the police should turn his head
		/// </summary>
		public float switchDistance = 2.0f;
		
		private GameObject toAttack;

		private void Start() {
			this.pointIndex %= this.points.Length;
			this.controller.forwardInputVector = 1;

			this.walk();
		}
		
		private void Update () {
			bool attacking = ( this.toAttack != null );
			Transform lookAt;
			
			if(!attacking) {
				lookAt = this.points[ this.pointIndex ].transform;
			} else {
				lookAt = this.toAttack.transform;
			}
			
			// The step size is equal to speed times frame time.
			var step = this.rotationSpeed * Time.deltaTime;

			Vector3 targetDir = lookAt.position - this.controller.transform.position;
			Vector3 newDir = Vector3.RotateTowards(this.controller.transform.forward, targetDir, step, 0.0f);
			
			// Calculate a rotation a step closer to the target and applies rotation to this object
			this.controller.transform.rotation = Quaternion.LookRotation(newDir);
			
			// switch through the points
			if(!attacking && Vector3.Distance (this.controller.transform.position, lookAt.position) < switchDistance) {
				this.pointIndex ++;
				this.pointIndex %= this.points.Length;
			}
			
			if(attacking) {
				this.attack();
			} else {
				this.walk();
			}
		}
		
		private void walk() {
			if(this.runAnimationName == null || string.Empty.Equals(this.runAnimationName) == true) {
				Debug.LogWarning(this.gameObject.name + " [PolicePatrol]: No walk animation available!");
				return;
			}

			animation.Play(this.runAnimationName);
		}
		
		private void attack() {
			if(this.attackAnimationName == null || string.Empty.Equals(this.attackAnimationName) == true) {
				Debug.LogWarning(this.gameObject.name + " [PolicePatrol]: No attack animation available!");
				return;
			}
			
			animation.Play(this.attackAnimationName);
		}
		
		public void attack(GameObject toAttack) {
			this.toAttack = toAttack;
		}
	}
}
