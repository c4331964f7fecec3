/*
 * Shows the level's elapsed time, an optional frame-rate readout and the player's dodge ammo as a
 * fill amount. It also dims or lights an electron icon that is enabled only for the ROBOT
 * character. Start caches the player from activeLevel, so activeLevel must be assigned before
 * Start. OnGUI then refreshes the texts and the ammo bar on every GUI event.
 */
using UnityEngine;
using UnityEngine.UI;
using spherequest.common.events;
using spherequest.common.level;
using spherequest.common.level.character;
using spherequest.common.input;





namespace spherequest.common.gui {
	[ExecuteInEditMode]
	public class SimpleHUD : GamePlayStateGui {


		protected const int BORDER_TOP_BOTTOM = 5;
		protected const int BORDER_RIGHT = 5;

		public Text textFPS;
		public Text textTime;

		public Image dodgeAmmo;
		public Image electronImage;

		private bool showFPS = true;
		private float startTime;
		private int currentRate = 0;

		public Level activeLevel;
		private PlayerCharacterController player;


		void Start () {
			startTime = Time.time;
			
			if (activeLevel == null) {
				Debug.LogError(gameObject.name + " [SimpleHUD]: Level is null!");
			}
			player = activeLevel.CharacterController;
			
			// The frame rate is shown when no game settings are available, and otherwise only in
			// dev mode.
			if (GameMain.Instance == null || GameMain.Instance.GameSettings == null) {
				showFPS = true;
			}
			else {
				showFPS = GameMain.Instance.GameSettings.devModeToggled;
			}


			// The icon starts half-transparent grey, and onElectronCollected and
			// onElectronReleased switch it between full white and this dimmed colour.
			electronImage.enabled = GameMain.Instance != null && GameMain.Instance.selectedCharacterType == CharacterType.ROBOT;
			electronImage.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		}
		
		/// <summary>
		/// Example for 75.456 s: hundredths (int)7545.6 % 100 = 45, seconds 75 % 60 = 15, minutes
		/// 75 / 60 = 1, giving "01:15.45". From 100 minutes on, the minutes field has three digits.
		/// </summary>
		public static string timeString (float elapsedTime) {
			int hundredths = (int) (elapsedTime * 100) % 100;				// 0 - 99 (1 of 100 Seconds)
			int seconds = (int) elapsedTime % 60;
			int minutes = (int)elapsedTime / 60;
			return toDualDigitString(minutes) + ":" + toDualDigitString(seconds) + "." + toDualDigitString(hundredths);
		}
		
		private static string toDualDigitString (int number) {
			// Pads only numbers below 10, so the result is at least two characters wide.
			if (number < 10) {
				return "0" + number.ToString();
			} else {
				return number.ToString();
			}
		}
		
		private string timeString () {
			return timeString(activeLevel.ElapsedTime);
		}

		public virtual void OnGUI () {
		
			DefaultFont.alignment = TextAnchor.UpperRight;
			DefaultFont.fontSize = 20;
			
			// TEXT anzeigen
			textTime.text = timeString();
			
			if (showFPS) {
				textFPS.text = frameRate().ToString();
			}
			else {
				textFPS.text = string.Empty;
			}
			// Expects DodgeAmmoPercent in 0..1, because Image.fillAmount is clamped to that range.
			dodgeAmmo.fillAmount = player.DodgeAmmoPercent;
		}

		private int frameRate () {
			// The rate is only recomputed every tenth frame so the number stays readable. For
			// example, deltaTime 0.016 gives (int)62.5 = 62.
			if (Time.frameCount % 10 == 0) {
				currentRate = (int)(1.0 / Time.deltaTime);
			}
			return currentRate;
		}

		public void onElectronCollected() {
			electronImage.color =  Color.white;
		}

		public void onElectronReleased() {
			electronImage.color =  new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}

	}
}
