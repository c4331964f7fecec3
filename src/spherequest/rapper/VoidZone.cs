/*
 * Grows a progress marker toward the width of a warning marker while a canon fires. Activate shows
 * both markers and sets the growth rate. Update adds growth to the x and z scale in chunks of at
 * least 0.1 and finishes once the canon's StartTime plus the given time has passed. It then hides
 * the warning, and after the canon's stayAliveAfterFinish it resets everything.
 */
using UnityEngine;
using spherequest.common;

namespace spherequest.rapper {
	public class VoidZone : MonoBehaviour, IPausableObject {
		public Transform warningObject;
		public Transform progressObject;
		public SpaceCanon canon;
		
		private bool isPaused = false;
		
		private bool isStarted;
		private bool isFinished;
		
		private float progressTime;
		
		private float scaleAdd;
		private float addValue = 0.0f;
		private bool addedValue = false;
		
		private void Start() {
			this.warningObject.gameObject.SetActive(false);
			this.progressObject.gameObject.SetActive(false);
		}
		
		private void Update() {
			if(isPaused || !isStarted) {
				return;
			}
			
			if(!isFinished) {
				// Any growth that cannot be applied, because progress already matches the warning,
				// keeps building up until the finished branch clears it.
				addValue += scaleAdd * Time.deltaTime * 1000;
				
				if(addValue >= 0.1f && !addedValue) {						
					// add scale
					if(warningObject.localScale.x - progressObject.localScale.x > 0) {
						addedValue = true;

						Vector3 scale = progressObject.localScale;
						scale.x += addValue;
						scale.z += addValue;
						addValue = 0;
						progressObject.localScale = scale;

						addedValue = false;
					}
				}
				
				isFinished = (Time.time >= canon.StartTime + progressTime);
			}
			else {
				warningObject.gameObject.SetActive(false);
				addValue = 0;

				if(Time.time >= canon.StartTime + progressTime + canon.stayAliveAfterFinish) {
					Reset ();
				}
			}
		}
		
		public void Pause() {
			isPaused = true;
		}
		
		public void Resume() {
			isPaused = false;
		}
		
		public bool IsPaused {
			get {
				return isPaused;
			}
		}
		
		private void ResetProgressObject() {
			// Reset restores this fixed starting scale, so the next Activate calculates its rate
			// from this width again.
			progressObject.transform.localScale = new Vector3(0.5f, 0.25f, 0.5f);
			progressObject.gameObject.SetActive(false);
		}

		public void Activate(float time) {
			warningObject.gameObject.SetActive(true);
			progressObject.gameObject.SetActive(true);
			
			isStarted = true;
			progressTime = time;
			
			// Example: warning x 5, progress x 0.5 and time 3 give 4.5 / 3000 = 0.0015. Update
			// multiplies by 1000 again, so the marker grows 1.5 units per second and reaches 5
			// after 3 seconds.
			scaleAdd = (warningObject.localScale.x - progressObject.localScale.x)/(progressTime * 1000);
		}
		
		private void Reset() {
			isFinished = false;
			isStarted = false;

			progressTime = 0;

			scaleAdd = 0;

			ResetProgressObject();
			warningObject.gameObject.SetActive(false);
		}

	}
}
