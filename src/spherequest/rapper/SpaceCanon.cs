/*
 * Runs a canon through a READY, STARTED, FINISHED cycle. SpaceCanonManager passes in the level's
 * elapsed time each frame. When the canon is READY and that time reaches the next scheduled shot,
 * Fire starts the VoidZone for startToFinishTime seconds. Update then moves the canon to FINISHED,
 * when SpaceCanonTriggerArea can catch the player, and back to READY after stayAliveAfterFinish.
 */
using UnityEngine;
using spherequest.common;

namespace spherequest.rapper {
	public class SpaceCanon : MonoBehaviour, IPausableObject {
		public VoidZone voidZone;

		// first time to wait in seconds
		public float firstTime;

		// interval time to wait for a new rocket
		public float intervalTime;
		 public float startToFinishTime;
		public float stayAliveAfterFinish;
		
		private bool isPaused = false;
		/// <summary>
		/// SpaceCanonTriggerArea sets this flag, and SpaceCanonManager polls it to fail the level.
		/// </summary>
		private bool playerCatched = false;

		private int triggerCounter = 0;
		private float startTime = 0;
		
		private SpaceCanonState state;

		public bool PlayerCatched {
			get {
				return playerCatched;
			}
			set {
				playerCatched = value;
			}
		}
		
		public float StartTime {
			get {
				return startTime;
			}
		}
		
		public SpaceCanonState State {
			get {
				return state;
			}
		}
		
		private void Start() {
			if(voidZone == null) {
				Debug.LogError("VoidZone not set for canon '" + gameObject.name + "'");
			}
		}
		
		private void Update() {
			// Time.time keeps advancing during a pause, so paused seconds still count toward the
			// deadlines below.
			if(isPaused || state == SpaceCanonState.READY) {
				return;
			}

			if(state == SpaceCanonState.STARTED) {
				if(Time.time > startTime + startToFinishTime) {
					state = SpaceCanonState.FINISHED;
				}
			} else {
				if(state == SpaceCanonState.FINISHED) {
					if(Time.time >= startTime + startToFinishTime + stayAliveAfterFinish) {
						state = SpaceCanonState.READY;
					}
				}
			}
		}

		public void TimeToFire(float time) {
			if(state != SpaceCanonState.READY) {
				return;
			}

			// Example: with firstTime 5 and intervalTime 10, shots are due at 5, 15 and 25. A shot
			// that is due while a cycle is still running fires as soon as the canon is READY
			// again.
			if(time - (firstTime + triggerCounter * intervalTime) >= 0) {
				Fire();
			}
		}

		private void Fire() {
			// startTime must be set before Activate, because VoidZone measures its progress from
			// canon.StartTime.
			startTime = Time.time;
			Debug.Log(startTime);
			state = SpaceCanonState.STARTED;
			triggerCounter ++;
			voidZone.Activate(startToFinishTime);
		}
		
		private void LaunchRocket() {
			
		}
		
		private void Reset() {
			startTime = 0;
			
			state = SpaceCanonState.READY;
		}
		
		public void Pause() {
			voidZone.Pause();
			isPaused = true;
		}
		
		public void Resume() {
			voidZone.Resume();
			isPaused = false;
		}
		
		public bool IsPaused {
			get {
				return isPaused;
			}
		}
	}
}
