/*
 * Holds the game-wide state in one object that outlives scene loads: settings, the selected
 * character, the active level number and level, the input controller, the scoreboard and the pause
 * state. Awake makes the first instance the only one. Start builds the input controller and
 * scoreboard, records the time scale, loads settings and applies them to sound. Unless dev mode is
 * on, it then goes straight to the menu scene. Levels report success or failure here. Stars come
 * from the finishing time, and scores go through the scoreboard before the results are handed back
 * to the level. Pausing works by zeroing Time.timeScale and telling the active level.
 */
using UnityEngine;
using spherequest.common;
using spherequest.common.input;
using spherequest.common.sound;
using spherequest.common.level;
using spherequest.common.scoreboard;

namespace spherequest.common
{
	/// <summary>
	/// This script is the glue of the whole game. It holds all references that are needed to play the game and
    /// initializes by itself so no initializing is required for external scripts related to this one.
	/// 
	/// The GameMain class will be persistent among the whole game because it is defined as a singleton.
	/// </summary>
	public class GameMain : MonoBehaviour {

        //***************************
        // settings
        private SettingsPersistence settingsIO;

        public Settings gameSettings;
        //
        //
        //***************************


        /// <summary>
        /// GAME MAIN INSTANCE
        /// </summary>
        private static GameMain instance;

        /// <summary>
        /// Used to determine what the game is currently doing.
        /// </summary>
        private GameStateType gameStateType;

        /// <summary>
        /// Used to determine which character has been selected by the player via CharMenu.
        /// This information is then used to display the matching character at GameLevel1.
        /// </summary>
        /// 
        public CharacterType selectedCharacterType;
        /// <summary>
        /// Set by the scene-changing menu before a level scene loads, so the loaded scene can read
        /// which level to build.
        /// </summary>
        private int activeLevelNumber = 1;
        public int ActiveLevelNumber
        {
            get { return activeLevelNumber; }
            set { activeLevelNumber = value; }
        }

        /// <summary>
        /// Provides acess to the game settings.
        /// </summary>
        public Settings GameSettings
        {
            get
            {
                // Loads the settings on first access if Start has not loaded them yet, so other
                // scripts can read settings in any order.
                if (this.gameSettings == null)
                {
                    this.gameSettings = new SettingsPersistence().load();
                }
                return this.gameSettings;
            }
            set
            {
                this.gameSettings = value;
                // The setter relies on settingsIO, which is only created in Start, so settings
                // must not be assigned before Start has run.
                settingsIO.persist(gameSettings);
                soundManager.applySettings(gameSettings);

            }

        }


        /// <summary>
        /// describes how the controller works
        /// </summary>
        private IInputDeviceController inputDeviceController;

        private ScoreBoard scoreboard;

        private Level activeLevel;

        /// <summary>
        /// Taken from the sound manager singleton when this field is set. Start fetches it again if
        /// it was still null at that point.
        /// </summary>
        private SoundManager soundManager = SoundManager.Instance; // shortcut
        private float originalTimeScale = 1;

        private float timeScore;

        private bool isPaused = false;


        /// <summary>
        /// Provides a static object of this class. Can be accessed everywhere in the runtime.
        /// </summary>
        /// <value>
        /// Initialized in Awake at game start.
        /// </value>                
        public static GameMain Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Provides the current game state.
        /// </summary>
        public GameStateType GameStateType
        {
            get { return gameStateType; }
        }

        public CharacterType SelectedCharacterType
        {
            get { return selectedCharacterType; }
        }

        public IInputDeviceController InputDeviceController
        {
            get { return inputDeviceController; }
        }

        public ScoreBoard ScoreBoard
        {
            get
            {
                if (scoreboard == null)
                {
                    scoreboard = new ScoreBoard();
                }
                return scoreboard;
            }
        }

        public Level ActiveLevel
        {
            get { return activeLevel; }
            set { activeLevel = value; }
        }

        /// <summary>
        /// Is called by Unity on game start.
        /// </summary>
        void Start () 
        {

            gameStateType = GameStateType.INIT;

            inputDeviceController = Application.isMobilePlatform ? new PhoneController() : new KeyboardController();

            scoreboard = new ScoreBoard();
            // Saved so that unpausing returns to this scale rather than a fixed 1.
            originalTimeScale = Time.timeScale;
            if (soundManager == null)
            {
                soundManager = SoundManager.Instance;
            }

            settingsIO = new SettingsPersistence();
            if (gameSettings == null)
            {
                gameSettings = settingsIO.load();
            }
            soundManager.applySettings(gameSettings);

            // With dev mode on, the game stays in the INIT state in the current scene instead of
            // jumping to the menu.
            if(!gameSettings.devModeToggled)
            {
                ChangeGameState(GameStateType.INTRO);
            }
        }

        /// <summary>
        /// Is called by Unity every frame.
        /// </summary>
        void Update () 
        {
            // unchanged in that state
            if (gameStateType == GameStateType.INIT) return;                

            
        }

        /// <summary>
        /// Is called by Unity at every fixed time step.
        /// </summary>
        void FixedUpdate()
        {
            // unchanged in that state
            if (gameStateType == GameStateType.INIT) return;

            

        }



        /// <summary>
        /// Called by Unity just before any of the Awake, OnEnable or Start functions are called.
		/// 
		/// GameMain implement the step by step, clean unique instance. "Singleton Pattern"
        /// </summary>
        void Awake()
        {
                      
            if (instance == null)
            {
                // Keeps this object alive across scene loads, so the state it holds persists
                // between menus and levels.
                DontDestroyOnLoad(transform.gameObject);
                instance = this;
            }
            else if (instance != this)
            {                
				// A second GameMain, for example from reloading a scene that contains one,
				// destroys itself so the first instance stays the only one.
				Destroy(this.gameObject);
            }                        
        }


        private void ChangeGameState(GameStateType gst)
        {
            switch (gst)
            {
                // INTRO does no work of its own and hands straight over to MENU.
                case GameStateType.INTRO:
                    ChangeGameState(GameStateType.MENU);
                    break;
                case GameStateType.MENU:
                    // Loads the scene named "GameMenu".
                    Application.LoadLevel("GameMenu");
                    break;
                case GameStateType.PAUSEMENU:
                    break;
                case GameStateType.INGAME:
                    break;

            }
        }


        public void onLevelFailed(Level level)
        {
            Debug.Log("Failed!");
            // Stops the level first, so ElapsedTime below is the final time.
            level.onLevelFinished();
            float time = level.ElapsedTime;

            string mssg = "Character " + selectedCharacterType + " failed level " + level.LevelNumber + " after " + time + " seconds!";            
            
            // A failure does not record a score. It only reads the stored time for this character
            // and level so the result screen can show it, or 0 when the level has no result yet.
            Score stored = scoreboard.getScore(selectedCharacterType, level.LevelNumber);
            float highScore = stored == null ? 0 : stored.Time;
            // Zero stars tells the result screen that the level was failed.
            level.OnScoreCalculated(0, time, highScore);
        }

        public void onLevelFinished(Level level)
        {
            Debug.Log("Finish!");
            level.onLevelFinished();
            float time = level.ElapsedTime;
            int starCount = 0;
            // A finished level earns at least one star. With ThreeStarsSeconds 30 and
            // TwoStarsSeconds 45, a time of 28 gives 3 stars, 40 gives 2 and 50 gives 1. The
            // comparisons are strict, so exactly 30 gives 2.
            if (time < level.ThreeStarsSeconds)
            {
                starCount = 3;
            }
            else if (time < level.TwoStarsSeconds)
            {
                starCount = 2;
            }
            else
            {
                starCount = 1;
            }


            string mssg = "Character " + selectedCharacterType + " finished level " + level.LevelNumber + " in " + time + " seconds with " + starCount + " stars!";

            // addScore stores the run and returns the best time, which may now be this run.
            float highScore = scoreboard.addScore(selectedCharacterType, level.LevelNumber, time, starCount);

            // A time equal to the returned best means this run set or tied the record.
            if (time <= highScore)
            {
                Debug.Log("[HIGHSCORE] " + mssg + " [HIGHSCORE]");
            }
            else
            {
                Debug.Log(mssg);
            }


            level.OnScoreCalculated(starCount, time, highScore);
        }


        public void Resume()
        {
            if (activeLevel == null)
            {
                Debug.LogError(gameObject.name + " [GameMain] Can not resume when the active level is null!");
                return;
            }

            this.isPaused = false;
            // Restores the time scale saved in Start, whatever the current pause state.
            Time.timeScale = originalTimeScale;
            activeLevel.Resume();
            
        }

        public void togglePause()
        {
            if (activeLevel == null)
            {
                Debug.LogError(gameObject.name + " [GameMain] Can not pause when the active level is null!");
                return;
            }

            if (this.isPaused)
            {
                Time.timeScale = originalTimeScale;
            }
            else
            {
                // A time scale of zero stops time-scaled updates and physics while the pause menu
                // is up.
                Time.timeScale = 0F;
            }
            // The flag flips after the time scale is set, so the branch above reads the state from
            // before the toggle.
            this.isPaused = !this.isPaused;

            if (this.isPaused)
            {
                activeLevel.Pause();
            }
            else
            {
                activeLevel.Resume();
            }

        }

		

    }
}
