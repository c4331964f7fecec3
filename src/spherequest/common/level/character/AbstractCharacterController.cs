/*
 * Turns a turning factor into the desired movement direction on each physics step, and handles
 * strafing, ducking, pausing and walk or idle animation. FixedUpdate builds the direction, lets
 * the subclass rotate it for the camera, converts it to local space, adds the forward and sideways
 * inputs, and hands it to the base motor. Animation changes are sent as IAnimationEventTarget
 * events to animationHanlder's GameObject. Ducking halves the capsule collider until triggerWalk
 * restores it, either when the time limit runs out or when a subclass calls it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using spherequest.common.events;
using spherequest.common.level.character.animation;
using spherequest.common.physics;
using spherequest.common.input;

namespace spherequest.common.level.character {
	public abstract class AbstractCharacterController : PhysicsCharacterMotor, IPausableObject {

		protected float turningFactor = 0.0f; // wird vom Accelerometer zu anfang jedes Frames gesetzt

		[Range(1f,15f)]
		public float strafeSpeed = 5f;

		[Range(1f, 10f)]
		public float duckingDurationSeconds = 3f;
		/// <summary>
		/// Time.time when the current duck began; FixedUpdate compares it with
		/// duckingDurationSeconds to end the duck.
		/// </summary>
		private float duckingStart;
		private bool isDucking;
		/// <summary>
		/// Collider center saved by triggerDuck so triggerWalk can put it back.
		/// </summary>
		private Vector3 oldColliderCenter;

		[Range(-1f,1f)] 
		public float forwardInputVector = 1.0f;
	
		[Range(-1f,1f)]
		public float sideWaysInputVector = 0.0f;


		/// <summary>
		/// Subclasses rotate the world-space direction here before it is turned into the
		/// character's local space.
		/// </summary>
		abstract protected void applyCameraRotation(ref Vector3 directionVector);


		private bool isPaused;



		public override void Start () {
			base.Start();
		}


		/*
		 * calculates the direction to the left, right with left as positive and right as negative
		 */
		protected virtual Vector3 calculateDirectionVector () {
			Vector3 directionVector = Vector3.zero;

			// A positive turningFactor steers toward Vector3.left and a negative one toward the
			// right.
			directionVector += Vector3.left * turningFactor;

			return directionVector;
		}


		public override void FixedUpdate () {
			if (isPaused) {
				return;
			}

			Vector3 directionVector = calculateDirectionVector();


			// Capping the length at 1 keeps the squaring step below from ever increasing the
			// length.
			if (directionVector.magnitude > 1.0f) {
				directionVector = directionVector.normalized;
			}
			
			if (drawDebugRays) {
				Debug.DrawRay(this.transform.position, directionVector, directionVectorColor);
			}


			// Squaring the length keeps the direction but damps small inputs. For example, length
			// 0.5 becomes 0.25, while 1 stays 1.
			directionVector = directionVector.normalized * Mathf.Pow(directionVector.magnitude, 2);
			
			applyCameraRotation(ref directionVector);


			// The inverse rotation converts the world direction into the character's local axes,
			// where forward is the running direction.
			directionVector = Quaternion.Inverse(this.transform.rotation) * directionVector;
			
			// The constant forward input is added after the conversion, so the character keeps
			// moving forward regardless of the steering.
			directionVector += Vector3.forward * forwardInputVector + Vector3.right * sideWaysInputVector;


			desiredMovementDirection = directionVector;
			
			// Ends the duck automatically once duckingDurationSeconds have passed; for example,
			// starting at 10 s with 3 s ends it on the first step after 13 s.
			if (isDucking && Time.time - duckingStart > duckingDurationSeconds) {
				triggerWalk();
			}
			
			// The base motor runs last, so it sees the direction set in this step.
			base.FixedUpdate();
		}



		protected void strafeRight() {
			
			// Moves the transform directly by strafeSpeed per second; for example, 5 × 0.02 s
			// gives 0.1 units per call.
			Vector3 translation = getStrafeTranslation();
			transform.position += translation;
			ExecuteEvents.Execute<IAnimationEventTarget>(
				animationHanlder.asGameObject(),
                null,
				(x, y) => { 
						x.strafeRight();
					});
		}

		protected void strafeLeft() {
			
			Vector3 translation = getStrafeTranslation();
			transform.position -= translation;
			ExecuteEvents.Execute<IAnimationEventTarget>(
				animationHanlder.asGameObject(),
                null,
				(x, y) => { 
						x.strafeLeft();
					});
		}
		
		private Vector3 getStrafeTranslation() {
			
			// Returns zero while paused, so the position stays put, but the strafe animation event
			// is still sent.
			if (isPaused) {
				return Vector3.zero;
			}
			
			Vector3 strafeDirection = transform.right.normalized;
			return strafeDirection * Time.deltaTime * strafeSpeed;
			
		}


		/*
		 * functions for pausing, resuming
		 */
		public void Pause () {
			isPaused = true;
			// Kinematic mode stops the rigidbody from responding to forces while paused.
			transform.rigidbody.isKinematic = true;
			ExecuteEvents.Execute<IAnimationEventTarget>(
				animationHanlder.asGameObject(),
                null,
				(x, y) => { 
						x.idle();
					});
		}
		
		public void Resume () {
			// performWalk picks the walk or idle animation from currentForwardSpeed.
			transform.rigidbody.isKinematic = false;
			isPaused = false;
			performWalk();
		}
		
		public bool IsPaused {
			get { return isPaused;}
		}



		/*
		 * duckes for a certain time
		 */
		protected void triggerDuck() {
			
			// The guard stops the collider from being halved twice, which triggerWalk's single
			// doubling could not undo.
			if (isDucking) {
				Debug.LogError("Ducking is already triggered!");
				return;
			}
			Debug.Log ("Ducking!");
			ExecuteEvents.Execute<IAnimationEventTarget>(
				animationHanlder.asGameObject(),
                null,
				(x, y) => { 
						x.ducking();
					});
			
			// Cancel any jumps (only when jumping and using duck!)
			TriggerJump = TriggerType.Jump.None;
			
			TriggerDodge = TriggerType.Dodge.None;
			
			isDucking = true;
			duckingStart = Time.time;
			
			// Hack:
			CapsuleCollider collider = GetComponent<CapsuleCollider>();
			// Example: height 2 becomes height 1 with center (0, 0.5, 0); x and z of the center
			// are forced to 0.
			float oldHeight = collider.height;
			
			// Update Collider:
			oldColliderCenter = collider.center;
			collider.center = new Vector3(0, oldHeight * 0.25f, 0);				// 0.25 is a bit lower then needed because the scaling animation does not match to the reality
			collider.height = oldHeight * 0.5f;	
		}
		
		protected void triggerWalk() {
			
			// Returns early when not ducking, so the collider is only restored after an actual
			// duck.
			if (!isDucking) {
				return;
			}
			
			performWalk();
			
			isDucking = false;
			
			CapsuleCollider collider = GetComponent<CapsuleCollider>();
			collider.center = oldColliderCenter;
			// Doubling undoes triggerDuck's halving, for example 1 back to 2, as long as nothing
			// else changed the height in between.
			collider.height *= 2;
			
		}



		protected override void onObjLanded ()
		{
			base.onObjLanded ();
			Debug.Log("Landed!");
			// Landing resets the animation to walk or idle, depending on the current forward
			// speed.
			performWalk();
		}
		
		private void performWalk() {
			
			// Update Animation
			if(currentForwardSpeed != 0f) {
				Debug.Log("Walk.");
				ExecuteEvents.Execute<IAnimationEventTarget>(
					animationHanlder.asGameObject(),
					null,
					(x, y) => { 
						x.walk();
					});
			} else {
				Debug.Log("Stand.");
				ExecuteEvents.Execute<IAnimationEventTarget>(
					animationHanlder.asGameObject(),
					null,
					(x, y) => { 
						x.idle();
					});
			}
		}




	}

}
