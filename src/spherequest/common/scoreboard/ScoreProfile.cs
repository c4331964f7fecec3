/*
 * Groups the three characters' result lists into one serializable object, which is saved and
 * loaded as a whole.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace spherequest.common.scoreboard
{
    [Serializable()]
    public class ScoreProfile
    {
        IList<Score> alienScores = new List<Score>();
        IList<Score> rapperScores = new List<Score>();
        IList<Score> robotScores = new List<Score>();

        public ScoreProfile()
        {
        }


        /// <summary>
        /// Returns the live list, so callers add and edit results in place. NONE or any other value
        /// logs an error and returns null.
        /// </summary>
        public IList<Score> getScores(CharacterType characterType) {
            switch (characterType) {
                case CharacterType.ALIEN :
                    return alienScores;
                case CharacterType.RAPPER :
                    return rapperScores;
                case CharacterType.ROBOT :
                    return robotScores;
                case CharacterType.NONE :
                default :
                    Debug.LogError("Unknown character type! "+characterType);
                    return null;
            }
        }



    }
}
