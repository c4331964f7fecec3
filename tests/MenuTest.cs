/*
 * Tests the menu scripts: the intro fade, the tap-to-start blink and panel slides, scene changes
 * that store the chosen character and level, level buttons that unlock from earlier results, and a
 * debug menu that logs clicks. Every scene load the engine raises is recorded into loads from
 * construction until Dispose. Tests can therefore assert on the exact sequence of scene names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using spherequest;
using spherequest.common;
using spherequest.common.sound;

public class MenuTest : GameTest, IDisposable
{
    private readonly List<string> loads = new List<string>();

    public MenuTest()
    {
        // Subscribed here and removed in Dispose, so each test instance sees only the loads it
        // caused.
        Engine.SceneLoaded += loads.Add;
    }

    void IDisposable.Dispose()
    {
        Engine.SceneLoaded -= loads.Add;
        // Runs the remaining cleanup after the handler is unhooked.
        Dispose();
    }

    [Fact]
    public void IntroFadesEachImageInAndOutThenLoadsTheMenu()
    {
        Boot();
        Image first = Add<Image>(), second = Add<Image>();
        Intro intro = Add<Intro>();
        intro.images = new[] { first.gameObject, second.gameObject };
        Frame(2, 0.25f);
        // After two 0.25 s frames, the first image is partly faded in at alpha 0.5625 while the
        // second is still invisible; the images are handled one at a time in array order.
        Assert.Equal(0.5625f, first.color.a, 3);
        Assert.Equal(0f, second.color.a);
        Frame(3, 0.25f);
        Assert.Equal(0f, first.color.a, 3);
        Frame(3, 0.25f);
        Assert.Equal(1f, second.color.a, 3);
        Frame(2, 0.25f);
        Assert.Equal(0f, second.color.a, 3);
        // The menu loads once both images have faded out. The intro carries on after loading, and
        // two more frames record GameMenu a second time.
        Assert.Equal(new[] { "GameMenu" }, loads);
        Frame(2, 0.25f);
        Assert.Equal(new[] { "GameMenu", "GameMenu" }, loads);
    }

    [Fact]
    public void MainMenuBlinksThePromptAndSlidesThePanelsInAndOut()
    {
        Boot();
        GameObject panel = new GameObject("Panel");
        panel.transform.position = new Vector3(5, 100, 0);
        MenuAnimationScript anim = Add<MenuAnimationScript>();
        anim.movedObjects = new[] { panel };
        anim.mode = MenuAnimationScript.Mode.NONE;
        TapToStart tap = Add<TapToStart>();
        tap.textToUse = Add<Text>();
        tap.animScripts = new[] { anim };
        Frame(8, 0.25f);
        // Eight frames of 0.25 s make 2 s, and the prompt's alpha equals |sin(4)|, the sine of
        // twice the elapsed seconds.
        Assert.Equal(Math.Abs(Math.Sin(4)), tap.textToUse.color.a, 3);
        // Before start, the panel waits one screen height below its placed y of 100.
        Assert.Equal(100f - Screen.height, panel.transform.position.y);

        tap.onPressStart();
        Assert.False(tap.gameObject.activeSelf);
        Frame(1, 0.5f);
        // After 0.5 s the panel is still 0.5625 of a screen height below its target. After a
        // further 1 s it is back at exactly (5,100,0), and fadeOut then moves it a full screen
        // height above.
        Assert.Equal(100f - 0.5625f * Screen.height, panel.transform.position.y, 1);
        Frame(2, 0.5f);
        Assert.Equal(new Vector3(5, 100, 0), panel.transform.position);
        anim.fadeOut();
        Frame(3, 0.5f);
        Assert.Equal(100f + Screen.height, panel.transform.position.y);
    }

    [Fact]
    public void ChangeToSceneStoresTheChoiceAndLoadsAfterTheFadeOrAtOnce()
    {
        Boot();
        // Starting the level music first shows that the ChangeToScene below puts the menu music
        // back on the first source.
        SoundManager.Instance.levelStart();
        GameObject devOnly = new GameObject("Dev");
        ChangeToScene change = Add<ChangeToScene>();
        change.devModeOnly = new[] { devOnly };
        // With a MenuAnimationScript on its object, the scene load waits for the fade. The second
        // ChangeToScene below has none and loads on the next frame.
        change.gameObject.AddComponent<MenuAnimationScript>().movedObjects = new GameObject[0];
        Frame();
        Assert.Equal("menuBackgroundMusic", game.GetComponents<AudioSource>()[0].clip.name);
        // Without dev mode the dev-only objects are deactivated; with dev mode on, they are
        // activated.
        Assert.False(devOnly.activeSelf);

        change.ChangeSceneTo("RobotLevelSelection", CharacterType.ROBOT, 2);
        Assert.Equal(CharacterType.ROBOT, game.selectedCharacterType);
        Assert.Equal(2, game.ActiveLevelNumber);
        Frame(1, 0.5f);
        // After 0.5 s the only entry is still GameMenu; RobotLevelSelection follows only after a
        // further 2.5 s.
        Assert.Single(loads);
        Frame(5, 0.5f);
        Assert.Equal(new[] { "GameMenu", "RobotLevelSelection" }, loads);

        game.GameSettings.devModeToggled = true;
        devOnly = new GameObject("Dev");
        devOnly.SetActive(false);
        change = Add<ChangeToScene>();
        change.devModeOnly = new[] { devOnly };
        Frame();
        Assert.True(devOnly.activeSelf);
        change.ChangeSceneTo("Settings");
        // Calling ChangeSceneTo with only a scene name resets the character to NONE.
        Assert.Equal(CharacterType.NONE, game.selectedCharacterType);
        Frame();
        Assert.Equal("Settings", loads[2]);
    }

    [Fact]
    public void LevelButtonsOpenAfterThePreviousResultShowStarsAndLoadTheLevel()
    {
        Boot();
        // Robot level 1 has three stars and level 2 has two, so the buttons for levels 2 and 3
        // open while level 4 stays locked. The rapper's first level is open without any result.
        game.ScoreBoard.addScore(CharacterType.ROBOT, 1, 30, 3);
        game.ScoreBoard.addScore(CharacterType.ROBOT, 2, 40, 2);
        ChangeToScene change = Add<ChangeToScene>();
        ShowStars two = Stars(2, change), three = Stars(3, change), four = Stars(4, change);
        ShowStars story = Stars(2, change), rapper = Stars(1, change);
        story.isStory = true;
        rapper.characterType = CharacterType.RAPPER;
        Frame();
        Assert.True(Open(two) && Open(three) && Open(rapper));
        Assert.False(Open(four));
        Assert.Equal(four.colourInactive, four.Button.color);
        Assert.Equal(0f, four.emptyStarsBar.fillAmount);
        // Two stars show as a fill of 0.66, and a locked level shows an empty star bar at zero.
        Assert.Equal(0.66f, two.filledStarsBar.fillAmount);
        Assert.Equal("Level 2", two.Button.GetComponentsInChildren<Text>()[0].text);
        // Story buttons hide both star bars.
        Assert.False(story.filledStarsBar.gameObject.activeSelf || story.emptyStarsBar.gameObject.activeSelf);

        // Clicking a level button stores its character and number and loads its scene.
        three.Button.GetComponent<Button>().onClick.Invoke();
        Frame();
        Assert.Equal("RobotLevel3", loads[1]);
        Assert.Equal(CharacterType.ROBOT, game.selectedCharacterType);
        Assert.Equal(3, game.ActiveLevelNumber);
    }

    [Fact]
    public void DebugMenuButtonLogsOnlyAClickInsideItsRectangle()
    {
        Add<Menu>();
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is redirected into a StringWriter so the log can be read, and it is
        // restored in finally even when an assert fails.
        Console.SetOut(log);
        try
        {
            Engine.SetMouse(new Vector3(100, 400), true);
            Frame();
            Engine.SetMouse(new Vector3(100, 400), false);
            Frame();
            Assert.DoesNotContain("TEST LEVEL", log.ToString());
            Engine.SetMouse(new Vector3(100, Screen.height - 410), true);
            Frame();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("TEST LEVEL", log.ToString());
    }

    /// <summary>
    /// A button counts as open when its Button component is interactable.
    /// </summary>
    private static bool Open(ShowStars stars)
    {
        return stars.Button.GetComponent<Button>().interactable;
    }

    /// <summary>
    /// Builds a robot level button with a caption Text child, both star bars, and a scene name of
    /// RobotLevel plus the number. Every button is tied to the shared ChangeToScene.
    /// </summary>
    private static ShowStars Stars(int number, ChangeToScene change)
    {
        ShowStars stars = Add<ShowStars>();
        stars.Button = Add<Image>();
        stars.Button.gameObject.AddComponent<Button>();
        Add<Text>().transform.parent = stars.Button.transform;
        stars.filledStarsBar = Add<Image>();
        stars.emptyStarsBar = Add<Image>();
        stars.characterType = CharacterType.ROBOT;
        stars.levelIndexNumber = number;
        stars.ChangeScene = change;
        stars.level = "RobotLevel" + number;
        stars.caption = "Level " + number;
        return stars;
    }
}
