/*
 * Holds one level's result for a character: the level number, the time in seconds, the star count
 * and when the result last changed. Binary serialization stores it through its private fields, so
 * renaming them makes older save files unreadable.
 */
using System;

namespace spherequest.common.scoreboard
{
    [Serializable()]
    public class Score
    {
        public Score(int levelNumber, float timeScoreSeconds, int starCount) {
            this.m_timestamp = DateTime.Now;
            this.m_levelNumber = levelNumber;
            this.m_timeScoreSeconds = timeScoreSeconds;
            this.m_starCount = starCount;
        }

        private DateTime m_timestamp;
        private float m_timeScoreSeconds;
        private int m_levelNumber;
        private int m_starCount;

        public DateTime Timestamp {
            get { return m_timestamp; }
        }

        public float Time {
            get { return m_timeScoreSeconds; }
            // Setting Time also refreshes Timestamp, so Timestamp marks the last time change, not
            // the last star change.
            set { m_timeScoreSeconds = value;
                m_timestamp = DateTime.Now; }
        }

        public int LevelNumber {
            get { return m_levelNumber; }
            // do not set from outside!
        }

        public int StarCount {
            get { return m_starCount; }
            set { m_starCount = value; }
        }


    }
}
