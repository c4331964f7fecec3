/*
 * Shows the level result panel: one to three stars, a title and the run's time next to the best
 * time. GameMain calls OnLevelFinished through the level, and zero stars means the level was
 * failed. Buttons replay the current scene, go to the level selection scene for the selected
 * character, or return to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace spherequest.common.gui
{
    public class LevelFinishedMenu : MonoBehaviour
    {
        public Text title;
        public Image star1;
        public Image star2;
        public Image star3;
        public Text scoreValue;
        public Text highScoreValue;
        public string zeroStartText = "You failed!";
        public string oneStartText = "Level finished";
        public string twoStartText = "Well done";
        public string threeStartText = "Success!";
        public float unreachedStartOpacity = 0.25f;


        public void OnLevelFinished(int starCount, float score, float highScore)
        {
            this.gameObject.SetActive(true);
            

            // Only unearned stars are dimmed, to white at unreachedStartOpacity. For 1 star, star2
            // and star3 are dimmed. Earned stars keep the colour they already have.
            if (starCount < 3) star3.color = new Color(1, 1, 1, unreachedStartOpacity);
            if (starCount < 2) star2.color = new Color(1, 1, 1, unreachedStartOpacity);
            if (starCount < 1) star1.color = new Color(1, 1, 1, unreachedStartOpacity);

            if (starCount == 3)
            {
                title.text = threeStartText;
            }
            else if (starCount == 2)
            {
                title.text = twoStartText;
            }
            else if (starCount == 1)
            {
                title.text = oneStartText;                
            }
            else
            {
                title.text = zeroStartText;                
            }

            // Both values go through SimpleHUD.timeString, so they use the same format as the
            // in-game time.
            highScoreValue.text = SimpleHUD.timeString(highScore);
            scoreValue.text = SimpleHUD.timeString(score);
        }

        public void onButtonRetry()
        {
            // Reloads the current scene by name, which restarts the level.
            Application.LoadLevel(Application.loadedLevelName);
        }

        public void onButtonNext()
        {
            string asset;


            // Each character has its own level selection scene. NONE, or any other value, has no
            // scene and throws.
            switch (GameMain.Instance.selectedCharacterType)
            {
                case CharacterType.ALIEN:
                    asset = "AlienLevelSelection";
                    break;
                case CharacterType.ROBOT:
                    asset = "RobotLevelSelection";
                    break;
                case CharacterType.RAPPER:
                    asset = "RapperLevelSelection";
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
            // The selection is cleared before loading, so the level selection scene starts with no
            // character chosen.
            GameMain.Instance.selectedCharacterType = CharacterType.NONE;

            Application.LoadLevel(asset);

        }

        public void onButtonMainMenu()
        {
            Application.LoadLevel("GameMenu");
        }


    }
}
