/*
 * Covers the level lifecycle: story dialogue stepping through to completion, pausing and resuming,
 * and the finished or failed menu with its stars, best time and scene changes. Levels come from
 * BuildLevel alone or from InScene, which first loads the Level1 scene. Results are read from the
 * shared ScoreBoard, keyed by character and level number.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using spherequest.common;
using spherequest.common.gui;
using spherequest.common.level;
using spherequest.common.level.character;

public class LevelTest : GameTest
{
    /// <summary>
    /// Boots, loads Level1 and runs a frame before building the level, so the level sits in a
    /// loaded scene that retry can reload by name.
    /// </summary>
    private Level InScene()
    {
        Boot();
        Application.LoadLevel("Level1");
        Frame();
        return BuildLevel<Level, PlayerCharacterController>(CharacterType.ROBOT);
    }

    [Fact]
    public void StoryShowsEachEntryThenFinishesTheLevel()
    {
        Level level = BuildLevel<Level, PlayerCharacterController>(CharacterType.ROBOT);
        StoryLevel story = Add<StoryLevel>();
        story.TextArea = Add<Image>();
        Text text = Add<Text>();
        // The story writes each line to this child Text, as the loop below checks.
        text.transform.parent = story.TextArea.transform;
        Image[] slots = { story.CharacterOne = Add<Image>(), story.CharacterTwo = Add<Image>() };
        // The first slot starts disabled, which shows that the story itself enables the slot of
        // whoever speaks.
        slots[0].enabled = false;
        Sprite[] sprites = { story.Bob = new Sprite(), story.Jenny = new Sprite(), story.Electron = new Sprite() };
        StoryLevel.StoryChars[] speakers = { StoryLevel.StoryChars.Bob, StoryLevel.StoryChars.Jenny, StoryLevel.StoryChars.Electron };
        string[] lines = { "Hi", "Yo", "Go" };
        story.theDialog = new StoryLevel.CharDialog[3];
        for (int i = 0; i < 3; i++) story.theDialog[i] = new StoryLevel.CharDialog { character = speakers[i], text = lines[i] };
        for (int i = 0; i < 3; i++)
        {
            // The first line appears on the first frame, and later lines appear only on
            // nextDialogStep. Entry i uses slot i % 2, so Bob and Electron take slot 0 and Jenny
            // takes slot 1, and only the speaking slot is enabled.
            if (i == 0) Frame(); else story.nextDialogStep();
            Assert.Equal(lines[i], text.text);
            Assert.Same(sprites[i], slots[i % 2].sprite);
            Assert.True(slots[i % 2].enabled && !slots[1 - i % 2].enabled);
        }
        // No score exists before the dialogue ends; stepping past the last of the three entries
        // finishes the level with three stars.
        Assert.Null(game.ScoreBoard.getScore(CharacterType.ROBOT, 1));
        story.nextDialogStep();
        Assert.Equal(3, game.ScoreBoard.getScore(CharacterType.ROBOT, 1).StarCount);
        Assert.True(level.levelFinishedMenu.gameObject.activeSelf);
        Assert.Equal("Success!", level.levelFinishedMenu.title.text);
    }

    [Fact]
    public void PauseStopsTheLevelAndThePauseMenuResumesOrLeaves()
    {
        Level level = InScene();
        PlayerCharacterController player = level.player;
        Canvas canvas = level.pauseMenu.GetComponent<Canvas>();
        game.togglePause();
        // Elapsed time is captured right after pausing and must not move over the next five
        // frames.
        float time = level.ElapsedTime;
        Frame(5);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(time, level.ElapsedTime);
        // Pausing freezes the player by making its rigidbody kinematic, and it shows the pause
        // canvas.
        Assert.True(level.IsPaused && player.IsPaused && player.rigidbody.isKinematic && canvas.enabled);

        level.pauseMenu.onButtonResume();
        Frame(5);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(level.ElapsedTime > time && !player.IsPaused && !player.rigidbody.isKinematic && !canvas.enabled);

        Engine.Press(KeyCode.Escape);
        Frame();
        Assert.True(Time.timeScale == 0 && level.IsPaused && canvas.enabled);
        // Escape is released and pressed again before the second toggle, so each toggle comes from
        // its own press.
        Engine.Release(KeyCode.Escape);
        Frame();
        Engine.Press(KeyCode.Escape);
        Frame();
        Assert.True(Time.timeScale == 1 && !level.IsPaused && !player.IsPaused);
        // After resuming, the touch zones are active again while the canvas is hidden.
        Assert.True(!canvas.enabled && level.pauseMenu.touchZones.activeSelf);

        game.togglePause();
        level.pauseMenu.onButtonRetry();
        Frame();
        // Retry destroys the level, so the Unity-overloaded null comparison holds, and it reloads
        // Level1 with time running again.
        Assert.True(level == null && Time.timeScale == 1);
        Assert.Equal("Level1", Application.loadedLevelName);

        level = BuildLevel<Level, PlayerCharacterController>(CharacterType.ROBOT);
        game.togglePause();
        level.pauseMenu.onButtonMainMenu();
        Frame();
        // Leaving for the main menu clears the chosen character and loads GameMenu.
        Assert.True(Time.timeScale == 1 && game.selectedCharacterType == CharacterType.NONE);
        Assert.Equal("GameMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ResultGivesStarsKeepsTheBestTimeAndLoadsTheNextScene()
    {
        Level level = InScene();
        // With the three-star limit at 70 s, 260 frames of 0.25 s give 65 s. That time is under
        // the limit, so the run earns three stars and 01:05.0 becomes the best time.
        level.threeStarsSeconds = 70;
        Frame(260, 0.25f);
        LevelFinishedMenu menu = level.levelFinishedMenu;
        game.onLevelFinished(level);
        string best = menu.scoreValue.text;
        Assert.True(menu.gameObject.activeSelf);
        Assert.Equal("Success!", menu.title.text);
        Assert.StartsWith("01:05.0", best);
        Assert.Equal(best, menu.highScoreValue.text);
        Assert.Equal(1f, menu.star3.color.a);

        level = BuildLevel<Level, PlayerCharacterController>(CharacterType.ROBOT);
        // 400 frames of 0.25 s give 100 s, shown as 01:40.0. That is slower than the stored 65 s,
        // so the high score stays, the title reads "Level finished", and only one star is lit. The
        // stored star count remains 3.
        Frame(400, 0.25f);
        menu = level.levelFinishedMenu;
        game.onLevelFinished(level);
        Assert.StartsWith("01:40.0", menu.scoreValue.text);
        Assert.Equal(best, menu.highScoreValue.text);
        Assert.Equal("Level finished", menu.title.text);
        Assert.True(menu.star1.color.a == 1 && menu.star2.color.a < 1);
        Assert.Equal(3, game.ScoreBoard.getScore(CharacterType.ROBOT, 1).StarCount);

        // Level 2 has no result yet, so failing shows a zero high score, an unlit first star and
        // no stored score, and it plays the robot's hurt animation.
        level = BuildLevel<Level, PlayerCharacterController>(CharacterType.ROBOT, 2);
        menu = level.levelFinishedMenu;
        game.onLevelFailed(level);
        Assert.Equal("You failed!", menu.title.text);
        Assert.Equal("00:00.00", menu.highScoreValue.text);
        Assert.True(menu.star1.color.a < 1 && menu.gameObject.activeSelf);
        Assert.Null(game.ScoreBoard.getScore(CharacterType.ROBOT, 2));
        Assert.True(level.player.animationHanlder.animation.IsPlaying("Springbot_VERLETZT_1"));

        menu.onButtonRetry();
        Frame();
        Assert.True(level == null);
        Assert.Equal("Level1", Application.loadedLevelName);
        // onButtonNext loads the robot level selection and clears the character; with the
        // character cleared, a second call throws ArgumentOutOfRangeException.
        menu.onButtonNext();
        Frame();
        Assert.Equal("RobotLevelSelection", Application.loadedLevelName);
        Assert.Equal(CharacterType.NONE, game.selectedCharacterType);
        Assert.Throws<ArgumentOutOfRangeException>(() => menu.onButtonNext());
        menu.onButtonMainMenu();
        Frame();
        Assert.Equal("GameMenu", Application.loadedLevelName);
    }
}
