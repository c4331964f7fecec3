/*
 * Plays looping background music for the menu or a level, and one-shot effect clips, using two
 * AudioSources on the same object: the first for music, the second for effects. The first instance
 * survives scene loads, and later copies destroy themselves in Awake. Start picks menu or level
 * music from the selected character type. Volumes come from a Settings object.
 */
using UnityEngine;
using spherequest.common.events;
using UnityEngine.EventSystems;

namespace spherequest.common.sound
{
	[RequireComponent (typeof(AudioSource))]
	[RequireComponent (typeof(AudioListener))]
	public class SoundManager : MonoBehaviour, IPlayerEventTarget, ISoundEventTarget
	{
		private enum Mode {
			INIT,
			LEVEL,
			MENU
		};

		private static SoundManager instance;
		
		public static SoundManager Instance {
			get {
				return instance;
			}
		}
		
		public AudioClip levelBackgroundMusic;
		public AudioClip menuBackgroundMusic;

		public AudioClip jumpSound;
		public AudioClip dodgeSound;
		public AudioClip landingSound;
		public AudioClip dieSound;
		public AudioClip collectSound;
		public AudioClip obstacleCollisionSound;

		private AudioSource musicSource;
		private AudioSource effectSource;

		/// <summary>
		/// This starts at INIT, the enum default, so the first call to levelStart or menuStart
		/// always plays music.
		/// </summary>
		private Mode mode;

		public void Start ()
		{	
			AudioSource[] sources = GetComponents<AudioSource> ();
			if (sources.Length < 2) {
				Debug.LogError (gameObject.name + " [SoundManager]: Need at least two audio sources!"); 
			}
			musicSource = sources [0];
			effectSource = sources [1];

			if (GameMain.Instance.SelectedCharacterType == CharacterType.NONE) {
				menuStart ();
			} else {
				levelStart ();
			}
		}

		public void levelStart ()
		{
			if (mode == Mode.LEVEL) {
				return;
			}
			// The mode is set after Start is called below. Start calls back into levelStart or
			// menuStart after it has set the sources, and the caller's mode is the one that stays.

			// HACK ensure everything is initialized properly
			if (musicSource == null) {
				Start ();
			}
			mode = Mode.LEVEL;

			musicSource.clip = levelBackgroundMusic;
			musicSource.loop = true;
			musicSource.Play ();
		}

		public void menuStart ()
		{
			if (mode == Mode.MENU) {
				return;
			}

			// HACK ensure everything is initialized properly
			if (musicSource == null) {
				Start ();
			}
			mode = Mode.MENU;
			
			musicSource.clip = menuBackgroundMusic;
			musicSource.loop = true;
			musicSource.Play ();
		}

		public void jump ()
		{
			playEffect (jumpSound);
		}

		public void die ()
		{
			playEffect (dieSound);
		}

		public void obstacleHit ()
		{
			playEffect (obstacleCollisionSound);
		}

		public void dodgeLeft ()
		{
			playEffect (dodgeSound);
		}

		public void dodgeRight ()
		{
			playEffect (dodgeSound);
		}

		protected void playEffect(AudioClip sound) {
			if (sound == null) {
				Debug.Log ("TODO: Missing effect sound!");
				return;
			}
			// Stopping first lets a new effect cut off the previous one, so only one effect plays
			// at a time.
			effectSource.Stop ();
			effectSource.clip = sound;
			effectSource.Play ();
		}

		public GameObject asGameObject ()
		{
			return gameObject;
		}

		void Awake ()
		{	
			if (instance == null) {
				DontDestroyOnLoad (gameObject.transform.gameObject);
				instance = this;
			} else if (instance != this) {
				Destroy (gameObject);
			}
		}

		public void applySettings (Settings settings)
		{
			// HACK ensure everything is initialized properly
			if (musicSource == null) {
				// Start may also begin menu or level music when the mode differs, so applying
				// settings early can start playback.
				Start ();
			}

			musicSource.volume = settings.musicVolume;
			effectSource.volume = settings.soundVolume;
		}

	}

}
