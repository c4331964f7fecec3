using UnityEngine;
using UnityEngine.UI;

namespace spherequest.common
{
	public class SettingsMenu : MonoBehaviour {

		public Slider musicVolumeSlider;
		public Slider soundVolumeSlider;
		public Toggle controlsToggle;
		public Toggle devModeToggle;

		public float musicVolume = 1f;
		public float soundVolume = 1f;
		public bool controlsToggled = false;
		public bool devModeToggled = false;

		private Settings settings;
		// Use this for initialization
		public void Start () {
			// Fields are filled before the widgets so that, if the handlers below are wired to the
			// widgets' change events, setting the widget values saves the loaded values and not
			// the field defaults.
			this.settings = GameMain.Instance.GameSettings;

			this.musicVolume = this.settings.musicVolume;
			this.soundVolume = this.settings.soundVolume;
			this.controlsToggled = this.settings.controlsToggled;
			this.devModeToggled = this.settings.devModeToggled;

			musicVolumeSlider.value = this.settings.musicVolume;
			soundVolumeSlider.value = this.settings.soundVolume;
			controlsToggle.isOn = this.settings.controlsToggled;
			devModeToggle.isOn = this.settings.devModeToggled;
		}
		
		public void onMusicVolumeChanged(){
			Debug.Log("Music volume changed!");
			this.musicVolume = this.musicVolumeSlider.value;
			this.Save();
		}

		public void onSoundVolumeChanged(){
			Debug.Log ("Sound volume changed!");
			this.soundVolume = this.soundVolumeSlider.value;
			this.Save();
		}

		/// <summary>
		/// Toggle changes only update the field; they reach the settings object at the next Save,
		/// from a volume change, OnDestroy or onNavigateBack.
		/// </summary>
		public void onControlsToggled(){
			Debug.Log ("Controls toggled!");
			this.controlsToggled = this.controlsToggle.isOn;
		}

		public void onDevModeToggled(){
			Debug.Log ("DevMode toggled!");			
			this.devModeToggled = this.devModeToggle.isOn;
		}

		public void Save(){
			Debug.Log("Save settings...");

			// Save it in the same object.
			this.settings.musicVolume = this.musicVolume;
			this.settings.soundVolume = this.soundVolume;
			this.settings.controlsToggled = this.controlsToggled; 
			this.settings.devModeToggled = this.devModeToggled;
			// The object is assigned back through GameSettings, so that property's setter runs on
			// every save.
			GameMain.Instance.GameSettings = this.settings;
			}

		/// <summary>
		/// Saving here keeps unsaved toggle changes when the menu is torn down.
		/// </summary>
		void OnDestroy(){
			this.Save ();
		}

		public void onNavigateBack(){
			// Saves before the scene change.
			this.Save ();
			Application.LoadLevel("GameMenu");
		}
	}
}
