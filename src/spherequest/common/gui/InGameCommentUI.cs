/*
 * Shows a speech bubble with a face and one of six set lines, then hides it after a set number of
 * seconds. startShow picks a line at random and makes all three parts visible. OnGUI checks the
 * elapsed time and calls endShow when it runs out. With forceShow set, the bubble appears as soon
 * as the script starts.
 */
using UnityEngine;
using spherequest.common;
using UnityEngine.UI;


namespace spherequest.common.gui
{
    [ExecuteInEditMode]
    public class InGameCommentUI : GamePlayStateGui
    {      
        

        public bool forceShow = true;
        public float showDurationSeconds = 5;

        private bool showing = false;

        public float textureHeightPercent = 40;
        public Image background;
        public Image face;
        public Text text;

        private Rect textureRect;
        private Rect speechBubbleRect;
        private float timeStart;



        public string content0 = "Blow it out your ass!";
        public string content1 = "See you in Hell!";
        public string content2 = "Eat shit and die.";
        public string content3 = "Get back to work, you slacker!";
        public string content4 = "Hmm, so there is life after death..";
        public string content5 = "My boot, your face; the perfect couple.";

        private int shownContent = 0;


        void Start () 
        {
            if (forceShow)
            {
                startShow();
            }
            else
            {

                endShow();
            }
        }
        
        void OnGUI () 
        {
            if (forceShow || showing)
            {
                // With forceShow set this check also runs after the bubble has closed, and calls
                // endShow again each time, which changes nothing.
                if (Time.time - timeStart > showDurationSeconds)
                {
                    endShow();
                }
            }
        }

        private string getText()
        {
            switch(shownContent)
            {
                case 0: return content0;
                case 1: return content1;
                case 2: return content2;
                case 3: return content3;
                case 4: return content4;
                case 5: return content5;
                default: return content0;
            }
        }
        



        public void endShow()
        {
            showing = false;
            background.gameObject.SetActive(false);
            face.gameObject.SetActive(false);
            text.gameObject.SetActive(false);
        }

        public void startShow()
        {
            timeStart = Time.time;
            showing = true;
            // Random.value is in [0, 1], so r is 0 to 5. A value of exactly 1 gives 60 % 6 = 0.
            int r = (int)((Random.value * 60) % 6);
            // The same line never appears twice in a row. If the last line was 5 and 5 comes up
            // again, r becomes 6 % 6 = 0.
            if(r == shownContent)
            {
                r += 1;
                r = r % 6;

            }
            shownContent = r;
            background.gameObject.SetActive(true);
            face.gameObject.SetActive(true);
            text.gameObject.SetActive(true);
            text.text = getText();
        }
    }
}
