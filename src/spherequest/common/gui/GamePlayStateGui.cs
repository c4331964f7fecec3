/*
 * Base for gameplay GUI scripts. It gives them one shared text style, which loads a font from
 * Resources the first time it is requested and uses white text.
 */
using UnityEngine;

namespace spherequest.common.gui
{
    public abstract class GamePlayStateGui : MonoBehaviour
    {
        protected const string DEFAULT_FONT_NAME = "Fonts/CRYSTALCORE";
        private static GUIStyle defaultFont;


        public static GUIStyle DefaultFont
        {
            get
            {
                // Built once and shared by every subclass through the static field.
                if (defaultFont == null)
                {
                    defaultFont = new GUIStyle();
                    defaultFont.font = (Font)Resources.Load(DEFAULT_FONT_NAME);
                    defaultFont.normal.textColor = Color.white;
                    
                }
                return defaultFont;
            }
        }
    }
}
