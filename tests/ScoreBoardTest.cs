/*
 * Checks that ScoreBoard keeps one score per character and level, unlocks levels as scores are
 * added, and writes everything to gameData.dat under dataPath. Each test builds a new ScoreBoard
 * to show what was read back from that file.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;
using spherequest.common;
using spherequest.common.scoreboard;

public class ScoreBoardTest : GameTest
{
    [Fact]
    public void ScoresAreStoredUnlockLevelsAndAreReadBack()
    {
        ScoreBoard board = new ScoreBoard();
        // addScore returns the time that ends up stored for that level.
        Assert.Equal(40f, board.addScore(CharacterType.ROBOT, 1, 40f, 2));
        Assert.Equal(50f, board.addScore(CharacterType.ROBOT, 2, 50f, 1));
        Assert.True(board.hasLevelUnlocked(CharacterType.ROBOT, 2));
        Assert.False(board.hasLevelUnlocked(CharacterType.ROBOT, 3));

        Assert.True(File.Exists(Path.Combine(dataPath, "gameData.dat")));
        // A second board, given no data, still sees the first board's scores, so they must have
        // come from the saved file.
        ScoreBoard read = new ScoreBoard();
        Assert.Equal(40f, read.getScore(CharacterType.ROBOT, 1).Time);
        Assert.Equal(1, read.getScore(CharacterType.ROBOT, 2).StarCount);
        Assert.True(read.hasLevelUnlocked(CharacterType.ROBOT, 2));
        Assert.False(read.hasLevelUnlocked(CharacterType.RAPPER, 1));
    }

    [Fact]
    public void ScoresAreKeptOrImprovedAndLevelsAreNotSkipped()
    {
        ScoreBoard board = new ScoreBoard();
        // Level 0 is rejected. Level 3 is also rejected while only level 1 has a score, and the
        // rejected level is left without a score.
        Assert.Throws<UnityException>(() => board.addScore(CharacterType.ALIEN, 0, 10f, 3));
        board.addScore(CharacterType.ALIEN, 1, 40f, 2);
        Assert.Throws<UnityException>(() => board.addScore(CharacterType.ALIEN, 3, 10f, 3));
        Assert.Null(board.getScore(CharacterType.ALIEN, 2));

        // Traced: 45s with 2 stars keeps the stored 40s with 2 stars. 35s with 1 star then
        // replaces it, stars included. 50s with 3 stars replaces that in turn.
        Assert.Equal(40f, board.addScore(CharacterType.ALIEN, 1, 45f, 2));
        Assert.Equal(40f, board.getScore(CharacterType.ALIEN, 1).Time);
        Assert.Equal(35f, board.addScore(CharacterType.ALIEN, 1, 35f, 1));
        Assert.Equal(1, board.getScore(CharacterType.ALIEN, 1).StarCount);
        Assert.Equal(50f, board.addScore(CharacterType.ALIEN, 1, 50f, 3));
        Score score = new ScoreBoard().getScore(CharacterType.ALIEN, 1);
        Assert.Equal(50f, score.Time);
        Assert.Equal(3, score.StarCount);
    }

    [Fact]
    public void AFileOfAnotherTypeGivesAnEmptyProfile()
    {
        // The file is overwritten with a serialized List<string>, which is not a profile. Load
        // then yields an empty profile for every character instead of throwing.
        using (FileStream file = File.Create(Path.Combine(dataPath, "gameData.dat")))
        {
            new BinaryFormatter().Serialize(file, new List<string> { "x" });
        }
        ScoreProfile profile = new ScoreBoardPersistence().Load();
        Assert.Empty(profile.getScores(CharacterType.ROBOT));
        Assert.Empty(profile.getScores(CharacterType.RAPPER));
        Assert.Empty(profile.getScores(CharacterType.ALIEN));
    }
}
