using UnityEngine;
using spherequest.common.level.character;

namespace spherequest.rapper {
	public class RapperCharacter : PlayerCharacterController {
		/// <summary>
		/// How many buttons has the player to clarify until the kamikaze mode will be enabled
		/// </summary>
		public int buttonCounter = 2;

		/// <summary>
		/// if kamikaze mode is terned on
		/// </summary>
		public bool isKamikazeMode = false;

		/// <summary>
		/// partikel system object to start the partikel system on kamikaze mode
		/// </summary>
		public ParticleSystem kamikazePartikel;

		/// <summary>
		/// initial button count, restored when kamikaze mode ends
		/// </summary>
		private int initialButtonCount;

		public override void Start() {
			base.Start();
			initialButtonCount = buttonCounter;
		}

		public void OnTriggerEnter(Collider col) {
			if(col.gameObject.tag.Equals(GameTags.TAG_POLICE_ATTACK_ZONE) && !isKamikazeMode) {
				col.GetComponent<PoliceAttackZone>().Police.attack(this.gameObject);	
			} else if(col.gameObject.tag.Equals(GameTags.TAG_RAPPER_KAMIKAZE_ON)) {
				buttonCounter--;
				col.gameObject.SetActive(false);
				if(buttonCounter <= 0) {
					enterKamikazeMode();
				}
			} else if(col.gameObject.tag.Equals(GameTags.TAG_RAPPER_KAMIKAZE_OFF)) {
				if(isKamikazeMode) {
					exitKamikazeMode();
					col.gameObject.SetActive(false);
				}
			}
		}

		protected override void onObstacleCollisionEnter(Collision coll) {
			base.onObstacleCollisionEnter(coll);
			if(coll.gameObject.tag.Equals(GameTags.TAG_RAPPER_KAMIKAZE_OFF)) {
				if(isKamikazeMode) {
					exitKamikazeMode();
					coll.gameObject.SetActive(false);
				}
			}
		}

		public void OnTriggerExit(Collider col) {
			if(col.gameObject.tag.Equals(GameTags.TAG_POLICE_ATTACK_ZONE)) {
				col.GetComponent<PoliceAttackZone>().Police.attack(null);
			}
		}

		private void enterKamikazeMode() {
			isKamikazeMode = true;
			if(kamikazePartikel != null){
				kamikazePartikel.Play();
			}
		}
		
		private void exitKamikazeMode() {
			isKamikazeMode = false;
			buttonCounter = initialButtonCount;
			if(kamikazePartikel != null){
				kamikazePartikel.Stop();
			}
		}
	}
}
