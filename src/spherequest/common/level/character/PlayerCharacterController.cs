/*
 * The character that the player steers: tilt or arrow keys turn it, the action buttons strafe,
 * dodge, jump, duck, brake and walk on. Dodges use charges, and one charge comes back every
 * dodgeReloadSeconds. It keeps the pose it had at Start, so that a reset object can send it back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using spherequest.common.input;
using spherequest.common.level.character.animation;
using spherequest.common.physics;
using spherequest.common.sound;

namespace spherequest.common.level.character {
	public class PlayerCharacterController : AbstractCharacterController, IInputDeviceActionButtonListener, IInputDeviceAccelerationListener {

		public int maxDodgeAmmo = 3;
		public float dodgeReloadSeconds = 5f;

		/// <summary>
		/// Charges left, from 0 to maxDodgeAmmo; filled at Start.
		/// </summary>
		private int dodgeAmmo;
		private float lastReloadTime;
		private bool isBraking;
		private float walkingInputVector;
		private Vector3 startPosition;
		private Quaternion startRotation;

		/// <summary>
		/// Fraction of charges left, e.g. 2 of 3 gives 0.667; a maxDodgeAmmo of 0 gives NaN.
		/// </summary>
		public float DodgeAmmoPercent {
			get { return (float)dodgeAmmo / maxDodgeAmmo; }
		}

		public override void Start () {
			base.Start();
			dodgeAmmo = maxDodgeAmmo;
			startPosition = transform.position;
			startRotation = transform.rotation;
		}

		public override void FixedUpdate () {
			// One charge per interval: a dodge from full at t=10 sets lastReloadTime to 10, so
			// charges return at 15, 20 and 25 even if more dodges follow at 11 and 12.
			if (dodgeAmmo < maxDodgeAmmo && Time.time - lastReloadTime >= dodgeReloadSeconds) {
				dodgeAmmo++;
				lastReloadTime = Time.time;
			}
			base.FixedUpdate();
		}

		public void DeviceInputAcc(float acc) {
			turningFactor = acc;
		}

		public void ActionTriggered(ActionButtonType type) {
			switch (type) {
			case ActionButtonType.JUMP:
				TriggerJump = TriggerType.Jump.Normal;
				break;
			case ActionButtonType.LOW_JUMP:
				TriggerJump = TriggerType.Jump.Low;
				break;
			case ActionButtonType.STRAFE_LEFT:
				strafeLeft();
				break;
			case ActionButtonType.STRAFE_RIGHT:
				strafeRight();
				break;
			case ActionButtonType.DODGE_LEFT:
				dodge(TriggerType.Dodge.Left);
				break;
			case ActionButtonType.DODGE_RIGHT:
				dodge(TriggerType.Dodge.Right);
				break;
			case ActionButtonType.DUCK:
				triggerDuck();
				break;
			case ActionButtonType.BREAK:
				// A second BREAK is ignored, so the saved forward input isn't overwritten with the
				// 0 just set; WALK restores it.
				if (!isBraking) {
					isBraking = true;
					walkingInputVector = forwardInputVector;
					forwardInputVector = 0;
					ExecuteEvents.Execute<IAnimationEventTarget>(animationHanlder.asGameObject(), null, (x, y) => { x.slowDown(); });
				}
				break;
			case ActionButtonType.WALK:
				if (isBraking) {
					isBraking = false;
					forwardInputVector = walkingInputVector;
					ExecuteEvents.Execute<IAnimationEventTarget>(animationHanlder.asGameObject(), null, (x, y) => { x.speedUp(); });
				}
				break;
			}
		}

		private void dodge(TriggerType.Dodge side) {
			if (dodgeAmmo <= 0) {
				return;
			}
			// The reload timer starts only when leaving full; later dodges don't restart it, so
			// they don't delay the next charge.
			if (dodgeAmmo == maxDodgeAmmo) {
				lastReloadTime = Time.time;
			}
			dodgeAmmo--;
			// The charge is spent now; the motor performs the dodge at its next fixed step while
			// canDodge is set, and otherwise the request waits.
			TriggerDodge = side;
		}

		protected override void applyCameraRotation(ref Vector3 directionVector) {
			// Turns the direction from the character's local axes into world axes by its current
			// rotation.
			directionVector = transform.rotation * directionVector;
		}

		protected override void onObstacleCollisionEnter(Collision coll) {
			// The motor routes every collision that isn't a landing here, so only Obstacle-tagged
			// ones give hit feedback.
			if (coll.gameObject.tag.Equals(GameTags.TAG_OBSTACLE)) {
				ExecuteEvents.Execute<IAnimationEventTarget>(animationHanlder.asGameObject(), null, (x, y) => { x.obstacleHit(); });
				ExecuteEvents.Execute<ISoundEventTarget>(SoundManager.Instance.gameObject, null, (x, y) => { x.obstacleHit(); });
			}
		}

		public void ResetToStart() {
			transform.position = startPosition;
			transform.rotation = startRotation;
			// The motor's vertical speed and grounded flag are left as they are; the next fixed
			// step rewrites velocity anyway.
			rigidbody.velocity = Vector3.zero;
		}
	}
}
