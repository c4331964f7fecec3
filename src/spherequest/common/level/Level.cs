/*
 * Runs one level: it hands the input controller to the player and the touch GUI, counts the
 * level's time while it runs, pauses and resumes everything registered with it, shows the pause
 * menu and closes it on resume, and shows the result menu. Awake makes it GameMain's active level
 * and takes the input controller and level number from GameMain, before any Start reads them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using spherequest.common.gui;
using spherequest.common.input;
using spherequest.common.level.character;
using spherequest.common.level.character.animation;
using spherequest.common.sound;

namespace spherequest.common.level {
	public class Level : MonoBehaviour, IPausableObject {

		public PlayerCharacterController player;
		public PauseMenu pauseMenu;
		public LevelFinishedMenu levelFinishedMenu;
		public ControllerGUI controllerGUI;
		public PhoneControllerButtonAdapter buttonAdapter;

		/// <summary>
		/// Star limits in seconds, only exposed through ThreeStarsSeconds and TwoStarsSeconds;
		/// nothing in this class compares elapsedTime with them.
		/// </summary>
		public float threeStarsSeconds = 30;
		public float twoStarsSeconds = 45;

		/// <summary>
		/// Everything Pause and Resume fan out to, in the order added; entries are never removed,
		/// and an object added twice is paused and resumed twice.
		/// </summary>
		private List<IPausableObject> pausableObjects = new List<IPausableObject>();
		private AbstractInputDeviceController inputController;
		/// <summary>
		/// INIT until Start ends, then RUNNING, PAUSED or FINISHED; only RUNNING advances the
		/// clock, and only FINISHED stops input updates.
		/// </summary>
		private LevelState state = LevelState.INIT;
		private int levelNumber;
		private float elapsedTime;

		public PlayerCharacterController CharacterController {
			get { return player; }
		}

		public AbstractInputDeviceController InputController {
			get { return inputController; }
		}

		public int LevelNumber {
			get { return levelNumber; }
		}

		public float ElapsedTime {
			get { return elapsedTime; }
		}

		public float ThreeStarsSeconds {
			get { return threeStarsSeconds; }
		}

		public float TwoStarsSeconds {
			get { return twoStarsSeconds; }
		}

		public bool IsPaused {
			get { return state == LevelState.PAUSED; }
		}

		protected virtual void Awake() {
			GameMain.Instance.ActiveLevel = this;
			levelNumber = GameMain.Instance.ActiveLevelNumber;
			// The explicit cast throws InvalidCastException if GameMain holds another kind of
			// controller, so that controller must derive from AbstractInputDeviceController.
			inputController = (AbstractInputDeviceController)GameMain.Instance.InputDeviceController;
		}

		protected virtual void Start() {
			// Registers the player once as each listener kind; PlayerCharacterController
			// implements both interfaces, so neither cast fails on a non-null player.
			inputController.AddListener((IInputDeviceAccelerationListener)player);
			inputController.AddListener((IInputDeviceActionButtonListener)player);
			AddPausableObject(player);

			ExecuteEvents.Execute<ISoundEventTarget>(SoundManager.Instance.gameObject, null, (x, y) => { x.levelStart(); });

			if (buttonAdapter != null) {
				buttonAdapter.Controller = inputController as PhoneController;
			}
			if (controllerGUI != null) {
				controllerGUI.updateObjectState(GameMain.Instance.GameSettings.controlsToggled);
			}
			// Set last, so the clock counts from the first Update after setup; before that the
			// state is INIT and elapsedTime stays 0.
			state = LevelState.RUNNING;
		}

		protected virtual void Update() {
			if (state == LevelState.FINISHED) {
				return;
			}
			// Input keeps updating while PAUSED; only the clock stops. Time.deltaTime follows
			// Time.timeScale, so a slowed game slows the count too.
			inputController.Update();
			if (state == LevelState.RUNNING) {
				elapsedTime += Time.deltaTime;
			}
		}

		protected virtual void OnDestroy() {
			if (inputController != null) {
				inputController.RemoveListener((IInputDeviceAccelerationListener)player);
				inputController.RemoveListener((IInputDeviceActionButtonListener)player);
			}
		}

		public void AddPausableObject(IPausableObject pausable) {
			pausableObjects.Add(pausable);
		}

		public void Pause() {
			// The state becomes PAUSED whatever it was, even FINISHED, and every registered object
			// is paused before the menu shows.
			state = LevelState.PAUSED;
			foreach (IPausableObject pausable in pausableObjects) {
				pausable.Pause();
			}
			pauseMenu.show();
		}

		public void Resume() {
			state = LevelState.RUNNING;
			foreach (IPausableObject pausable in pausableObjects) {
				pausable.Resume();
			}
			// The pause menu is hidden by disabling its Canvas and turning its touchZones back on,
			// after every object has resumed.
			pauseMenu.GetComponent<Canvas>().enabled = false;
			pauseMenu.touchZones.SetActive(true);
		}

		public void onLevelFinished() {
			state = LevelState.FINISHED;
		}

		public void OnScoreCalculated(int starCount, float time, float highScore) {
			// Zero stars is the failed case: the die animation and die sound fire before the
			// result menu opens with the same score.
			if (starCount == 0) {
				ExecuteEvents.Execute<IAnimationEventTarget>(player.animationHanlder.asGameObject(), null, (x, y) => { x.die(); });
				ExecuteEvents.Execute<ISoundEventTarget>(SoundManager.Instance.gameObject, null, (x, y) => { x.die(); });
			}
			levelFinishedMenu.OnLevelFinished(starCount, time, highScore);
		}
	}
}
