/*
 * The delivery point of the robot level. When a player carrying an electron enters this trigger,
 * the electron is placed here, starts wandering inside this area and is counted. Once the count
 * equals the level's number of electrons, the player is paused and the level is reported finished.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using spherequest.common;

namespace spherequest.robot {
	/**
	 * Landing place of electron
	 */
	public class LandingPlace : ElectronArea {
		public RobotLevel robotLevel;
		private List<Electron> savedElectrons;
		
		private void Start() {
			savedElectrons = new List<Electron>();
		}

		public void OnTriggerEnter(Collider col) {
			if (col.gameObject.CompareTag (GameTags.TAG_PLAYER)) {
				RobotCharacter player = col.gameObject.GetComponent<RobotCharacter>();


				Debug.Log ("LANDING PLACE COL");
				if (player == null) {
					Debug.LogError("Object is 'Player' tagged but does not have the robotcharacter script");
					return;
				}
				
				if (player.ElectronCollected) {
					Electron e = player.ReleaseElectron ();

					// reset position
					e.transform.position = this.transform.position;
				
					this.savedElectrons.Add (e);
					// Setting Area makes the electron choose its waypoints within the landing
					// place from now on.
					e.Area = this;
					e.Released ();

					Debug.Log ("ELECTRON IS RELEASED");
				
					if (robotLevel.levelElectrons.Length == savedElectrons.Count) {
						player.Pause ();
						GameMain.Instance.onLevelFinished (robotLevel);
					}
				}
			}
		}
	}
}
