/*
 * Keeps each character's level results in memory and writes the whole profile to disk after each
 * accepted result. Each character has one list in which index n-1 must hold level n, so levels are
 * only added one after another. Every read and write checks that position against the stored level
 * number. The profile is loaded once when the board is constructed.
 */
using System;
using UnityEngine;

namespace spherequest.common.scoreboard
{
    public class ScoreBoard
    {
        private ScoreProfile scores;
        private ScoreBoardPersistence persistence = new ScoreBoardPersistence();

        public ScoreBoard()
        {
            scores = persistence.Load();
        }

        public bool hasLevelUnlocked(CharacterType type, int levelNum) {
            // Levels count as unlocked up to the number of stored results: with 3 results, levels
            // 1 to 3 return true and level 4 returns false.
            int highestUnlockedLevelNum= scores.getScores(type).Count; // levelnum starts with 1
            return (levelNum <= highestUnlockedLevelNum);
        }

        public Score getScore(CharacterType type, int levelNum) {
            // Returns null when no result exists for that level yet, for example with 2 stored
            // results and level 3.
            if (scores.getScores(type).Count <= (levelNum-1)) {
                return null;
            }
            Score score = scores.getScores(type)[levelNum - 1];
            if (score.LevelNumber != levelNum) {
                throw new UnityException("Malfored scores for " + type + " level: " + levelNum + " found: " + score.LevelNumber);
            }
            return score;
        }

        public void onScoreUpdated() {
            persistence.Save(scores);
        }


        public float addScore(CharacterType type, int levelNum, float time, int starCount) {
            if (scores == null) {
                scores = persistence.Load();
            }

            float effectiveTimeScore = 999f;
            if (levelNum<1)
            {
                throw new UnityException("Invalid level number: " + levelNum);
            }
            // update score
            if (scores.getScores(type).Count >= levelNum)
            {
                Score score = scores.getScores(type)[levelNum - 1];
                if (score.LevelNumber != levelNum) {
                    throw new UnityException("Wrong score order for " + type + " level: " + levelNum + " found: " + score.LevelNumber);
                }

                // A run is kept when it is faster or earns more stars, and both stored values are
                // then replaced with the new run's: a stored 40s with 2 stars and a new 45s with 3
                // stars becomes 45s with 3 stars.
                if (score.Time > time || score.StarCount < starCount) {
                    // player is better
                    score.StarCount = starCount;
	                score.Time = time;
                    effectiveTimeScore = time;
                }
                else {
                    // player is worse -> case can be ignored
                    return score.Time;
                }
            }
                // create score for next level
            else if (scores.getScores(type).Count == (levelNum-1))
            {
                // With 4 stored results, level 5 lands here and is appended as the next entry,
                // while level 6 throws below.
                Score score = new Score(levelNum, time, starCount);
                scores.getScores(type).Add(score);
                effectiveTimeScore = time;
            }
                // error, e.g. level6 should be updated but there are only 4 levels
            else if (levelNum > (scores.getScores(type).Count + 1))
            {
                throw new UnityException("You can not skip a level! Level: " + levelNum
                    + " count: " + scores.getScores(type).Count + " type: " + type);
            }
            else
            {
                throw new UnityException("Unknown case: " + levelNum + " count: "
                    + scores.getScores(type).Count + " type: " + type);
            }
            // Only stored or improved runs reach this save, because an unimproved run has already
            // returned without writing.
            onScoreUpdated();
            return effectiveTimeScore;
        }



    }
}
