/*
 * Converts the phone's accelerometer and touches into acceleration and action events for
 * listeners. Tilt is measured against the reading stored by ResetAxes, then scaled, clamped and
 * given a dead zone. Screen regions are built once at construction to sort touches. The button
 * methods turn press phases into JUMP, DUCK, BREAK/WALK, STRAFE and DODGE events, using time gates
 * to throttle jumps and detect double-tap dodges.
 */
using UnityEngine;

namespace spherequest.common.input {
	public class PhoneController : AbstractInputDeviceController {
		public const float ACC_SENSITIVITY_HOR = 0.5f;

		private const float MINIMUM_ACCELERATION = 0.1f;
		private const float ACC_MIN_VALUE = -1f;
		private const float ACC_MAX_VALUE = 1f;


		/// <summary>
		/// Seconds used by the time gates: the minimum gap between jumps, and the window in which a
		/// second strafe press counts as a dodge.
		/// </summary>
		public const float jumpSeconds = 0.15f;
		public const float dodgeSeconds  = 0.25f;

		/// <summary>
		/// Baseline accelerometer reading taken by ResetAxes; tilt is measured relative to it.
		/// </summary>
		private Vector3 zeroAcceleration;
		private Vector3 currentAcceleration;
	   	protected float lastJumpHit;
		protected float lastStrafeLeftHit;
		protected float lastStrafeRightHit;

		protected bool triggerJump;


		public PhoneController () : base () {
			InitScreenRects();
		} 

		//initialization
		private void InitScreenRects () {
			// Uses Screen size at construction time only. Example on a 1000×600 screen: jump left
			// is (0,300,250,300), jump right is (750,300,250,300), strafe left is (0,0,250,300),
			// strafe right is (750,0,250,300) and brake is (250,0,500,150). Screen y starts at the
			// bottom, so the jump regions are the top half.
			int width = Screen.width;
			float halfHeight = Screen.height*0.5f;

			JUMP_RECT_LEFT = new Rect(0, halfHeight, width*SIDE_BUTTON_WIDTH, halfHeight);
			JUMP_RECT_RIGHT = new Rect(width-width*SIDE_BUTTON_WIDTH, halfHeight, width*SIDE_BUTTON_WIDTH, halfHeight);
			STRAFE_RECT_LEFT = new Rect(0, 0, width*SIDE_BUTTON_WIDTH, halfHeight);
			STRAFE_RECT_RIGHT = new Rect(width-width*SIDE_BUTTON_WIDTH, 0, width*SIDE_BUTTON_WIDTH, halfHeight);
			BRAKE_BOTTOM_RECT = new Rect(JUMP_RECT_LEFT.width, 0, width - (JUMP_RECT_LEFT.width + JUMP_RECT_RIGHT.width), Screen.height*0.25f);
		}


		/*
		 * sensor inputs for acceleration, making tmp x-y values to pass through
		 */
		public override void Update () {
		
			
			// Example: raw x 0.3 with baseline 0.1 gives 0.2 × 0.5 = 0.1, which is inside the
			// clamp and inverted to -0.1. Since |−0.1| ≥ 0.1, it is sent unchanged.
			float x = Mathf.Clamp((Input.acceleration.x - zeroAcceleration.x) * ACC_SENSITIVITY_HOR, ACC_MIN_VALUE, ACC_MAX_VALUE) * -1f;
			
			/*for the accelerometer: not recognising to small movements */
			if (Mathf.Abs(x) >= MINIMUM_ACCELERATION) {
				// Readings with magnitude under 0.1 are sent as 0, so small hand shake never
				// steers.
				InformAccelerationListener(x);
			}
			else {
				InformAccelerationListener(0);
			}
			
			// Each finger is handled separately, in the order Unity reports them.
			foreach(Touch touch in Input.touches) {
				handleTouch(touch.phase, touch.position);
			}
		}

		/*
		 * if on left and right is a touch (two-finger)
		 * then true because duck is pressed
		 */
		private bool checkForDucking(Touch[] touches) {
			// Stops at the first touch that completes a left-and-right pair and uses that touch's
			// phase for duckButtonHit.
			bool left = false;
			bool right = false;
			
		    foreach (Touch touch in touches) {
				left = left || STRAFE_RECT_LEFT.Contains(touch.position);
				right = right || STRAFE_RECT_RIGHT.Contains(touch.position);
				if (left && right) {
					duckButtonHit(touch.phase);
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Always returns false. Touches in the jump, brake or strafe regions are ignored here, and
		/// only a Began touch elsewhere toggles pause.
		/// </summary>
		protected bool handleTouch(TouchPhase phase, Vector2 position) {

			
			if (JUMP_RECT_LEFT.Contains(position) || JUMP_RECT_RIGHT.Contains(position)) {
				// no event for this
				return false;
			} 
			
			if ( BRAKE_BOTTOM_RECT.Contains(position) ) {
				// no event for this
				return false;
				
			}
			
			bool strafeLeft = STRAFE_RECT_LEFT.Contains(position);
			bool strafeRight = STRAFE_RECT_RIGHT.Contains(position);
			
			if ( strafeLeft || strafeRight ) {
				// no events for this
			}
			else if (phase == TouchPhase.Began) {//pause or show menu
				GameMain.Instance.togglePause ();
			}
			return false;
		}


		public virtual void jumpButtonHit(TouchPhase phase) {

			// Requires more than 0.15 s since the last jump. lastJumpHit starts at 0, so presses
			// in the first 0.15 s of play are ignored.
			if(phase == TouchPhase.Began &&
			   Time.time - lastJumpHit > jumpSeconds) {
				
				lastJumpHit = Time.time;
				triggerJump = true;
				InformActionButtonListener(ActionButtonType.JUMP);
			}
		}

		//when button is pressed down
		public void duckButtonHit (TouchPhase phase) {
			if (phase == TouchPhase.Began) {
				InformActionButtonListener(ActionButtonType.DUCK);
			}
		}

		//when button is pressed down
		public void breakButtonHit (TouchPhase phase) {

			// Began and Stationary mean the button is held and send BREAK, while any other phase
			// sends WALK.
			if (phase == TouchPhase.Began || phase == TouchPhase.Stationary) {
				InformActionButtonListener(ActionButtonType.BREAK);
			}
			else {
				InformActionButtonListener(ActionButtonType.WALK);
			}
		}

		public void strafeLeftButtonHit(TouchPhase phase) {
			buttonHit(phase, ref lastStrafeLeftHit, dodgeSeconds,
		          ActionButtonType.STRAFE_LEFT, ActionButtonType.DODGE_LEFT);
		}
		
		public void strafeRightButtonHit(TouchPhase phase) {
			buttonHit(phase, ref lastStrafeRightHit, dodgeSeconds,
		          ActionButtonType.STRAFE_RIGHT, ActionButtonType.DODGE_RIGHT);
		}
		
		/// <summary>
		/// Example: Began at 1.00 s with lastHit 0.80 s gives 0.20 ≤ 0.25, so the secondary (dodge)
		/// event fires and lastHit becomes 1.00. Began itself never sends the primary event; every
		/// other phase, Ended included, sends it.
		/// </summary>
		private void buttonHit(TouchPhase phase, 
		                       ref float lastHit, float minSeconds,
		                       ActionButtonType primaryType, ActionButtonType secondaryType) {
			             
			if(phase == TouchPhase.Began) {
				if(Time.time - lastHit <= minSeconds) {
					// Send DODGE event, when the strafe button is hit twice within minSeconds
					InformActionButtonListener(secondaryType);

				}
				lastHit = Time.time;
			}
			else {
				//work own pressed button event if one touch is given
				InformActionButtonListener(primaryType);
			}
		}
		
		/// <summary>
		/// Stores the current device tilt as the neutral position, so later readings are relative
		/// to how the phone is held now.
		/// </summary>
		public override void ResetAxes () {
			zeroAcceleration = Input.acceleration;
			currentAcceleration = Vector3.zero;
		}

	}
}
