/*
 * Moves a character through its rigidbody. Each fixed step it turns toward the desired movement
 * direction (local: x turns, z runs forward) at most maxRotationSpeed degrees per second, runs
 * forward at maxForwardSpeed times that direction's z, carries out a pending jump or dodge, and
 * pulls the character down while it is off the ground. Landing on World or Way ends a jump; any
 * other collision is handed to onObstacleCollisionEnter.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using spherequest.common.level.character.animation;
using spherequest.common.events;
using spherequest.common.sound;

namespace spherequest.common.physics {
	[RequireComponent(typeof(Rigidbody))]
	[RequireComponent(typeof(CapsuleCollider))]
	public class PhysicsCharacterMotor : MonoBehaviour {

		public AnimationManager animationHanlder;

		public bool drawDebugRays = false;
		public Color directionVectorColor = Color.red;

		public float maxForwardSpeed = 10f;
		public float maxRotationSpeed = 90f;
		public float jumpHeight = 2f;
		public float lowJumpHeight = 1f;
		public float dodgeDistance = 2f;
		public float gravity = 20f;

		public bool canJump = true;
		public bool canDodge = true;

		protected Vector3 desiredMovementDirection = Vector3.zero;
		protected float currentForwardSpeed;

		private TriggerType.Jump triggerJump = TriggerType.Jump.None;
		private TriggerType.Dodge triggerDodge = TriggerType.Dodge.None;
		private bool isGrounded = true;
		private float verticalSpeed;

		public TriggerType.Jump TriggerJump {
			get { return triggerJump; }
			set { triggerJump = value; }
		}

		public TriggerType.Dodge TriggerDodge {
			get { return triggerDodge; }
			set { triggerDodge = value; }
		}

		public virtual void Start () {
		}

		public virtual void FixedUpdate () {
			// Angle in degrees from local forward to the desired direction: (1,0,1) gives 45, and
			// with maxRotationSpeed 90 and a 0.02 s step the turn is clamped to 1.8. A zero vector
			// gives Atan2(0,0) = 0, so no turn.
			float turn = Mathf.Atan2(desiredMovementDirection.x, desiredMovementDirection.z) * Mathf.Rad2Deg;
			// Time.deltaTime read inside FixedUpdate is Unity's fixed timestep.
			float maxTurn = maxRotationSpeed * Time.deltaTime;
			transform.Rotate(Vector3.up, Mathf.Clamp(turn, -maxTurn, maxTurn), Space.Self);

			// Only z sets the speed, unnormalized: negative z runs backward, and x alone turns
			// without moving.
			currentForwardSpeed = maxForwardSpeed * desiredMovementDirection.z;

			// A jump asked for in the air or while canJump is off stays pending and fires on the
			// first step that allows it.
			if (triggerJump != TriggerType.Jump.None && isGrounded && canJump) {
				bool low = triggerJump == TriggerType.Jump.Low;
				// Launch speed that peaks at the given height under constant gravity, v =
				// sqrt(2gh): gravity 20 and height 2 give about 8.94, low height 1 about 6.32.
				verticalSpeed = Mathf.Sqrt(2 * gravity * (low ? lowJumpHeight : jumpHeight));
				isGrounded = false;
				ExecuteEvents.Execute<IAnimationEventTarget>(animationHanlder.asGameObject(), null, (x, y) => {
					if (low) {
						x.lowJump();
					} else {
						x.jump();
					}
				});
				ExecuteEvents.Execute<ISoundEventTarget>(SoundManager.Instance.gameObject, null, (x, y) => { x.jump(); });
				triggerJump = TriggerType.Jump.None;
			}

			if (triggerDodge != TriggerType.Dodge.None && canDodge) {
				bool left = triggerDodge == TriggerType.Dodge.Left;
				// A dodge shifts position directly along the character's right, not through
				// velocity; with canDodge off the request stays pending.
				transform.position += transform.right * (left ? -dodgeDistance : dodgeDistance);
				ExecuteEvents.Execute<IPlayerEventTarget>(animationHanlder.asGameObject(), null, (x, y) => { dodge(x, left); });
				ExecuteEvents.Execute<IPlayerEventTarget>(SoundManager.Instance.gameObject, null, (x, y) => { dodge(x, left); });
				triggerDodge = TriggerType.Dodge.None;
			}

			// Gravity acts only while airborne; isGrounded turns false only through a jump here.
			if (!isGrounded) {
				verticalSpeed -= gravity * Time.deltaTime;
			}
			// Velocity is overwritten every step, so any other velocity set on the rigidbody lasts
			// only until the next fixed step.
			rigidbody.velocity = transform.forward * currentForwardSpeed + transform.up * verticalSpeed;
		}

		private static void dodge(IPlayerEventTarget target, bool left) {
			if (left) {
				target.dodgeLeft();
			} else {
				target.dodgeRight();
			}
		}

		public void OnCollisionEnter(Collision coll) {
			string tag = coll.gameObject.tag;
			// A World or Way contact while already grounded is not a landing and goes to
			// onObstacleCollisionEnter.
			if ((tag.Equals(GameTags.TAG_WORLD) || tag.Equals(GameTags.TAG_WAY)) && !isGrounded) {
				isGrounded = true;
				verticalSpeed = 0;
				onObjLanded();
			} else {
				onObstacleCollisionEnter(coll);
			}
		}

		protected virtual void onObjLanded () {
		}

		protected virtual void onObstacleCollisionEnter(Collision coll) {
		}
	}
}
