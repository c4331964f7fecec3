/*
 * Plain serializable settings with defaults: dev mode off, both volumes at 0.5 and controls
 * toggled on.
 */
using System;

namespace spherequest.common
{
    [Serializable()]
    public sealed class Settings
    {
        public bool devModeToggled = false;
        public float musicVolume = 0.5F;
        public float soundVolume = 0.5F;
        public bool controlsToggled = true;

        public Settings()
        {
        }
    }
}
