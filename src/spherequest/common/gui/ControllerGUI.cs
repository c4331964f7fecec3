/*
 * Shows the on-screen touch zones and, in dev mode, debugging text about touches and controller
 * events for a level. It runs in the editor as well as at play time. Start takes the input
 * controller from the assigned level. The debug text is shown only when that controller exists and
 * dev mode is on. OnGUI reapplies the zone colours every call and, when debugging is on, writes
 * which action each current touch falls in, plus the controller's last event and acceleration.
 */
using UnityEngine;
using UnityEngine.UI;
using spherequest.common;
using spherequest.common.input;


namespace spherequest.common.gui
{
    [ExecuteInEditMode]

    public class ControllerGUI : MonoBehaviour
    {

        private AbstractInputDeviceController controller;

        public bool drawTouchInfo = true;
        public bool drawTouchZones = true;

        public Text touchInfo;
        public Text eventInfo;

        public Image upperLeft;
        public Image upperRight;
        public Image lowerLeft;
        public Image lowerRight;
        public Image bottom;


        public level.Level activeLevel;

        // Use this for initialization
        void Start()
        {
            if (activeLevel == null)
            {
                Debug.LogError(gameObject.name + " [ControllerGUI]: Level is null!");
            }


            controller = activeLevel.InputController;
            if (controller == null)
            {
                Debug.LogWarning(gameObject.name + " [ControllerGUI]: Controller is null!");
                drawTouchInfo = false;
            }
            else
            {
                // Touch debugging follows the dev mode setting, but only when there is a
                // controller to read.
                drawTouchInfo = GameMain.Instance.GameSettings.devModeToggled;
            }


            updateObjectState();

            touchInfo.text = string.Empty;
            eventInfo.text = string.Empty;
            // The text fields stay in the scene. They are only enabled or disabled to match the
            // debug setting.
            touchInfo.enabled = drawTouchInfo;
            eventInfo.enabled = drawTouchInfo;
        }

        void OnGUI()
        {
            // Reapplied on every OnGUI call, so a change to drawTouchZones takes effect right
            // away.
            updateObjectState();


            if (drawTouchInfo)
            {
                performDrawTouchInfo();
            }
        }

        /// <summary>
        /// Lets other scripts show or hide the touch zones, for example when controls are turned on
        /// or off.
        /// </summary>
        public void updateObjectState(bool controlsEnabled)
        {
            drawTouchZones = controlsEnabled;
            updateObjectState();
        }

        public void updateObjectState()
        {
            Color color;
            
            if (drawTouchZones)
            {
                // Zones are either opaque white or fully transparent. Hidden zones keep their
                // objects and only lose their colour.
                color = Color.white;
            }
            else
            {
                color = Color.clear;
            }

            upperLeft.color = color;
            upperRight.color = color;
            lowerLeft.color = color;
            lowerRight.color = color;
            bottom.color = color;


        }




        /// <summary>
        /// Adds informations for developing purpose and controller debugging.
        /// </summary>
        private void performDrawTouchInfo()
        {
            // TOUCH ZONES

            if(Input.touchCount > 0)
            {
                // touchInfo is overwritten on each pass, so with several touches only the last one
                // stays on screen.
                for(int i = 0; i < Input.touchCount; i++)
                {
                    // The DUCK starting value never survives, because every branch below assigns a
                    // type.
                    ActionButtonType type = ActionButtonType.DUCK;

                    // Rectangles are tested in order: either jump rectangle first, then strafe
                    // left, then strafe right. A point in none of them counts as PAUSE, so
                    // overlapping areas resolve to the earlier test.
                    if(controller.JUMP_RECT_LEFT.Contains(Input.GetTouch(i).position) || controller.JUMP_RECT_RIGHT.Contains(Input.GetTouch(i).position))
                    {
                        type = ActionButtonType.JUMP;
                    }
                    else if(controller.STRAFE_RECT_LEFT.Contains(Input.GetTouch(i).position))
                    {
                        type = ActionButtonType.STRAFE_LEFT;
                    }
                    else if(controller.STRAFE_RECT_RIGHT.Contains(Input.GetTouch(i).position))
                    {
                        type = ActionButtonType.STRAFE_RIGHT;
                    }
                    else
                    {
                        type = ActionButtonType.PAUSE;
                    }

                    touchInfo.text = (i + 1) + ". TOUCH POSITION: " + Input.GetTouch(i).position + " // " + type.ToString();
                }
            }
            //LAST FIRED EVENT, ACCELERATION

            if(controller == null)
            {
                Debug.LogError(gameObject.name + " [ControllerGUI]: Controller is null!");

                // Tries to fetch the controller from the level again, so a later OnGUI call can
                // show event info once it exists.
                controller = activeLevel.InputController;
                return;
            }

            // Shows the last event with its time in brackets, and the last acceleration on a
            // second line.
            eventInfo.text = "[" + controller.LastFiredTime + "] " + controller.LastFiredEvent;
            eventInfo.text += "\n";
            eventInfo.text += "Acc: " + controller.LastKnownAcceleration;

        }



        public void onJumpBtnClicked(string arg)
        {
            Debug.Log("+#+#+#+#JumpBtnClicked!" + arg);
        }


     
    }
}
