/*
 * The robot player, which carries at most one electron. It takes an electron when it touches an
 * Electron-tagged trigger while empty-handed. The trigger is hidden, and its ElectronArea's
 * electron is taken unless none is set or that electron was already released. The HUD and an
 * optional particle effect follow. LandingPlace takes the electron through ReleaseElectron, and
 * RobotResetObject sends it back through ResetElectron.
 */
using System;

using UnityEngine;

using spherequest.common.gui;
using spherequest.common.input;
using spherequest.common.level.character;

namespace spherequest.robot {
	public class RobotCharacter : PlayerCharacterController {
		public SimpleHUD gui;

		public ParticleSystem electronParticleSystem;

		// the currently collected electron
		private Electron collectedElectron;
		
		public bool ElectronCollected {
			get {
				return collectedElectron != null;
			}
		}
		
		public override void Start() {
			if(gui == null)
				Debug.LogError(this.gameObject.name + " [RobotCharacter]: GUI is not set! Use /GUI/HUD");

			base.Start();
		}
		
		public void OnTriggerEnter(Collider col) {
			// recall: electron is not released
			if (col.gameObject.tag.Equals(GameTags.TAG_ELECTRON) && !ElectronCollected) {
				// got new electron
				ElectronArea area = col.gameObject.GetComponent<ElectronArea>();
				Electron e = area.Electron;

				// The trigger is hidden before the checks below, even when no electron ends up
				// being taken.
				col.gameObject.SetActive(false);

				if(e == null) {
					return;
				}

				if(e.State == ElectronState.RELEASED) {
					return;
				}
			
				e.Collected();

				if(electronParticleSystem != null)
					electronParticleSystem.Play();
				
				this.collectedElectron = e;

				Debug.Log("ELECTRON IS COLLECTED");

				gui.onElectronCollected();
			}
		}
		
		public Electron ReleaseElectron() {
			Electron e = collectedElectron;
			collectedElectron = null;
			
			gui.onElectronReleased();

			if(electronParticleSystem != null)
				electronParticleSystem.Stop();
			
			return e;
		}

		public void ResetElectron() {
			Electron e = collectedElectron;
			collectedElectron = null;
			
			gui.onElectronReleased();
			
			if(electronParticleSystem != null)
				electronParticleSystem.Stop();
			
			// An electron must be carried here, because e is used without a null check.
			// RobotResetObject checks ElectronCollected before calling this.
			e.Reset();
		}
	}
}
