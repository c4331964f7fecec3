/*
 * Controls the pause menu canvas. It is hidden at start, and show displays it and turns off the
 * touch zones. Every button first asks GameMain to resume, so the shared time scale is restored
 * before the menu closes or a scene loads. Resume then closes the menu, Retry reloads the current
 * scene, and Main Menu clears the chosen character and loads the menu.
 */
using UnityEngine;

namespace spherequest.common.gui
{
    public class PauseMenu : MonoBehaviour
    {
        public GameObject touchZones;

        public void Start()
        {
            this.GetComponent<Canvas>().enabled = false;
        }

        public void show()
        {
            this.GetComponent<Canvas>().enabled = true;
            touchZones.SetActive(false);

        }


        public void onButtonRetry()
        {
            // Time.timeScale is global and a scene load does not reset it, so without this the
            // reloaded level would start paused.
            GameMain.Instance.Resume();
            
            touchZones.SetActive(true);
            Application.LoadLevel(Application.loadedLevelName);
        }

        public void onButtonResume()
        {
            GameMain.Instance.Resume();
            touchZones.SetActive(true);
            this.GetComponent<Canvas>().enabled = false;
        }



        public void onButtonMainMenu()
        {
            GameMain.Instance.Resume();
            // Cleared so the main menu starts with no character chosen.
            GameMain.Instance.selectedCharacterType = CharacterType.NONE;
            Application.LoadLevel("GameMenu");
        }
    }
}
