/*
 * Turns on-screen button press and release callbacks into held flags, then replays them each frame
 * as calls on the assigned PhoneController. This lets UI buttons drive the same action events as
 * the touch and keyboard paths. The Controller setter must run before the first Update, because
 * Update calls the controller without a null check.
 */
using UnityEngine;
using spherequest.common.input;

public class PhoneControllerButtonAdapter : MonoBehaviour {

	private PhoneController controller;

	private bool jumpLeftDown;
	private bool jumpRightDown;
	private bool strafeLeftDown;
	private bool strafeRightDown;
	private bool breakDown;
	
	/// <summary>
	/// Holds Began only for the first frame after a strafe touch, then Stationary, so the
	/// controller sees one press followed by a held button.
	/// </summary>
	private TouchPhase phaseLeft;
	private TouchPhase phaseRight;
	

	public PhoneController Controller {
		set { controller = value;}
	}

	private void Update() {
		// Both jump buttons held together count as duck, and DUCK is sent again on every frame
		// they stay held.
		if(jumpLeftDown && jumpRightDown) {
			controller.duckButtonHit(TouchPhase.Began);
		} else if(jumpLeftDown || jumpRightDown) {
			// Began is sent on every frame the button is held, and jumpButtonHit's 0.15 s gate
			// turns that into one JUMP per gap of more than 0.15 s.
			controller.jumpButtonHit(TouchPhase.Began);
		}
		
		if (strafeLeftDown) {
			controller.strafeLeftButtonHit(phaseLeft);
			// After the first frame the phase becomes Stationary, so buttonHit sends STRAFE_LEFT
			// from then on instead of running its double-tap dodge check again.
			if (phaseLeft == TouchPhase.Began) {
				phaseLeft = TouchPhase.Stationary;
			}
		}

		if (strafeRightDown) {
			controller.strafeRightButtonHit(phaseRight);
			if (phaseRight == TouchPhase.Began) {
				phaseRight = TouchPhase.Stationary;
			}
		}

		if (breakDown) {
			// breakButtonHit sends BREAK for Began, so holding the button repeats BREAK every
			// frame.
			controller.breakButtonHit(TouchPhase.Began);
		}

	}

	public void onLeftJumpBtnTouched(string arg) {
		jumpLeftDown = true;
	}

	public void onLeftJumpBtnReleased(string arg) {
		jumpLeftDown = false;
	}

	public void onRightJumpBtnTouched(string arg) {
		jumpRightDown = true;
	}

	public void onRightJumpBtnReleased(string arg) {
		jumpRightDown = false;
	}

	public void onStafeLeftBtnTouched(string arg) {
		strafeLeftDown = true;
		phaseLeft = TouchPhase.Began;
	}
	
	public void onStrafeLeftBtnReleased(string arg) {
		strafeLeftDown = false;
	}

	public void onStafeRightBtnTouched(string arg) {
		strafeRightDown = true;
		phaseRight = TouchPhase.Began;
	}
	
	public void onStrafeRightBtnReleased(string arg) {
		strafeRightDown = false;
	}

	public void onBreakBtnTouched(string arg) {
		breakDown = true;
	}

	public void onBreakBtnReleased(string arg) {
		breakDown = false;
		// Sending Ended makes breakButtonHit emit WALK once when the button is let go.
		controller.breakButtonHit(TouchPhase.Ended);
	}
}
