/*
 * Converts sizes and rectangles between a 1920×1080 layout and the actual screen size. Each factor
 * is the layout size divided by the screen size. On a 1280×720 screen both factors are 1.5, so
 * ScaleWidth(100) returns 150.
 */
using UnityEngine;

namespace spherequest.common.gui
{
    public class GUIHelper
    {
        public const float DEVELOPING_SCREEN_WIDTH = 1920f;
        public const float DEVELOPING_SCREEN_HEIGHT = 1080f;


        /// <summary>
        /// Computed once, when the class is first used. A later change of screen size is not picked
        /// up.
        /// </summary>
        private static Vector2 SCALE_VECTOR = new Vector2(DEVELOPING_SCREEN_WIDTH / Screen.width, DEVELOPING_SCREEN_HEIGHT / Screen.height);

        public static Vector2 ScaleVector
        {
            get { return SCALE_VECTOR; }
        }


        public static Rect ScaleRect(Rect original)
        {
            return new Rect(original.x * SCALE_VECTOR.x, original.y * SCALE_VECTOR.y, original.width * SCALE_VECTOR.x, original.height * SCALE_VECTOR.y);
        }

        public static float ScaleWidth(float original)
        {
            return original * SCALE_VECTOR.x;
        }

        public static float ScaleHeight(float original)
        {
            return original * SCALE_VECTOR.y;
        }
    }
}
