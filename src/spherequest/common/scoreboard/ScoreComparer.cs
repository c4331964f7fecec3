/*
 * Orders scores by level number ascending, returning the difference of the two level numbers.
 */
using System.Collections.Generic;

namespace spherequest.common.scoreboard
{
    public class ScoreComparer: IComparer<Score>
    {
        public ScoreComparer()
        {
        }

        public int Compare(Score x, Score y)
        {
            return x.LevelNumber - y.LevelNumber;
        }




    }
}
