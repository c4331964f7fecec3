/*
 * Drives every space canon each frame with the level's elapsed time, and reports the level failed
 * on the first canon that has caught the player. It registers itself with the level as pausable
 * and forwards pause and resume to every canon.
 */
using UnityEngine;
using spherequest.common;

namespace spherequest.rapper {
	public class SpaceCanonManager : MonoBehaviour, IPausableObject {
		public SpaceCanon[] levelSpaceCanons;
		public RapperLevel level;
		
		private bool isPaused = false;
		
		private void Start() {
			level.AddPausableObject(this);
		}
		
		private void Update() {
			foreach(SpaceCanon c in levelSpaceCanons) {
				// Fire if time to fire
				c.TimeToFire(level.ElapsedTime);
				if(c.PlayerCatched) {
					// One catch ends the level: no canon is checked again.
					enabled = false;
					GameMain.Instance.onLevelFailed(level);
					return;
				}
			}
		}
		
		public void Pause() {
			isPaused = true;
			foreach(SpaceCanon c in levelSpaceCanons) {
				c.Pause();
			}
		}
		
		public void Resume() {
			isPaused = false;
			foreach(SpaceCanon c in levelSpaceCanons) {
				c.Resume();
			}
		}
		
		public bool IsPaused {
			get {
				return isPaused;
			}
		}
	}
}
