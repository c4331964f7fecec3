/*
 * Maps desktop input onto the PhoneController controls. Each frame the Horizontal axis is read as
 * tilt. Q and E strafe, Space jumps, X ducks, Down Arrow brakes and Escape pauses. The left mouse
 * button goes through the same touch handling as a finger. All events reach listeners through the
 * inherited PhoneController button methods.
 */
using UnityEngine;

namespace spherequest.common.input {
	public class KeyboardController : PhoneController {
		private const float ACC_MIN_VALUE = -.35f;
		private const float ACC_MAX_VALUE = .35f;

		public KeyboardController () : base() {}

		public override void Update () {
		
			//behandeln von x und z (von -1(negativ) bis 1(positiv)
			Vector2 accDir = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
			// Negating makes left input positive, matching the phone's inverted tilt, where a
			// positive value steers toward Vector3.left in the character controller.
			accDir *= -1;
		
			// Unlike the phone path, the axis value goes out without a dead zone or clamp.
			InformAccelerationListener(accDir.x);

			// On the press frame, GetKeyDown and GetKey are both true, so buttonHit gets Began
			// (the dodge check) and Stationary (STRAFE_LEFT) in the same frame. Key up then sends
			// one more STRAFE_LEFT through Ended.
			if (Input.GetKeyDown(KeyCode.Q)) {
				strafeLeftButtonHit(TouchPhase.Began);
			}
			if (Input.GetKey(KeyCode.Q)) {
				strafeLeftButtonHit(TouchPhase.Stationary);
			}
			if (Input.GetKeyUp(KeyCode.Q)) {
				strafeLeftButtonHit(TouchPhase.Ended);
			}

			if (Input.GetKeyDown(KeyCode.E)) {
				strafeRightButtonHit(TouchPhase.Began);
			}
			if (Input.GetKey(KeyCode.E)) {
				strafeRightButtonHit(TouchPhase.Stationary);
			}
			if (Input.GetKeyUp(KeyCode.E)) {
				strafeRightButtonHit(TouchPhase.Ended);
			}

			// The else-if chain sends exactly one phase per frame, and jumpButtonHit acts only on
			// Began, so the other branches have no effect there.
			if (Input.GetKeyDown(KeyCode.Space)) {
				Debug.Log("########### Fire jump event!");
				jumpButtonHit(TouchPhase.Began);
			} else if (Input.GetKey(KeyCode.Space)) {
				jumpButtonHit(TouchPhase.Stationary);
			}
			else if (Input.GetKeyUp(KeyCode.Space)) {
				jumpButtonHit(TouchPhase.Ended);
			}
			else {
				jumpButtonHit(TouchPhase.Ended);
			}

			
			// duckButtonHit reacts only to Began, so holding X produces a single DUCK.
			if (Input.GetKeyDown(KeyCode.X)) {
				duckButtonHit(TouchPhase.Began);
			}
			
			if (Input.GetKey(KeyCode.X)) {
				duckButtonHit(TouchPhase.Stationary);
			}
			
			if (Input.GetKeyUp(KeyCode.X)) {
				duckButtonHit(TouchPhase.Ended);
			}
			
			if (Input.GetKeyDown(KeyCode.Escape)) {
				GameMain.Instance.togglePause ();
			}

			// Began and Stationary both send BREAK, and releasing the key sends WALK.
			if (Input.GetKeyDown(KeyCode.DownArrow)) {
				// Arrow Down
				breakButtonHit(TouchPhase.Began);
			}
			if (Input.GetKey(KeyCode.DownArrow)) {
				// Arrow Down
				breakButtonHit(TouchPhase.Stationary);
			}
			if (Input.GetKeyUp(KeyCode.DownArrow)) {
				// Arrow Down
				breakButtonHit(TouchPhase.Ended);
			}

			// The mouse acts as one touch. handleTouch only toggles pause on Began outside the
			// button regions, so the Stationary and Ended calls change nothing.
			if (Input.GetMouseButton(0)) {
				handleTouch(TouchPhase.Stationary, Input.mousePosition);
			}
			if (Input.GetMouseButtonDown(0)) {
				handleTouch(TouchPhase.Began, Input.mousePosition);
			}
			if (Input.GetMouseButtonUp(0)) {
				handleTouch(TouchPhase.Ended, Input.mousePosition);
			}

			
		}


		private float CalculateListenerValue (Vector3 position) {

			position.x -= Screen.width / 2;
			return position.x / (Screen.width / 2);
		
		}
	}
}
