/*
 * The tests' one helper: each test starts from an empty world with its own data folder, boots the
 * game object as the example does, steps frames and builds the objects that a scene would hold.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using spherequest.common;
using spherequest.common.gui;
using spherequest.common.level;
using spherequest.common.level.character;
using spherequest.common.level.character.animation;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
    protected GameMain game;

    protected GameTest()
    {
        Engine.Reset();
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(dataPath, true);
    }

    /// <summary>Boots with the given settings stored (none: no settings file) and runs the first frame.</summary>
    protected GameMain Boot(Settings stored = null)
    {
        if (stored != null) new SettingsPersistence().persist(stored);
        game = BootScene.Build().GetComponent<GameMain>();
        Frame();
        return game;
    }

    protected static void Frame(int count = 1, float deltaTime = 0.02f)
    {
        Engine.Frames(count, deltaTime);
    }

    protected static T Add<T>(string tag = "Untagged") where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.tag = tag;
        return go.AddComponent<T>();
    }

    protected static GameObject Tagged(string tag)
    {
        return Add<SphereCollider>(tag).gameObject;
    }

    /// <summary>Boots, selects the character and level, and builds a level scene with its player and menus.</summary>
    protected TLevel BuildLevel<TLevel, TPlayer>(CharacterType type, int number = 1) where TLevel : Level where TPlayer : PlayerCharacterController
    {
        if (game == null) Boot();
        game.selectedCharacterType = type;
        game.ActiveLevelNumber = number;
        TPlayer player = Add<TPlayer>(GameTags.TAG_PLAYER);
        player.animationHanlder = Add<AnimationManager>();
        player.animationHanlder.selectedCharacterType = type;
        PauseMenu pause = Add<Canvas>().gameObject.AddComponent<PauseMenu>();
        pause.touchZones = new GameObject("TouchZones");
        LevelFinishedMenu result = Add<LevelFinishedMenu>();
        result.title = Add<Text>();
        result.scoreValue = Add<Text>();
        result.highScoreValue = Add<Text>();
        result.star1 = Add<Image>();
        result.star2 = Add<Image>();
        result.star3 = Add<Image>();
        result.gameObject.SetActive(false);
        TLevel level = Add<TLevel>();
        level.player = player;
        level.pauseMenu = pause;
        level.levelFinishedMenu = result;
        Frame();
        return level;
    }
}
