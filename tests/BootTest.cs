/*
 * Boots without a settings file and expects the GameMenu level, keyboard input and looping menu
 * music at volume 0.5, then boots again with dev mode and volume 0.2 stored and expects no level
 * loaded after five frames.
 */
using UnityEngine;
using Xunit;
using spherequest.common;
using spherequest.common.input;

public class BootTest : GameTest
{
    [Fact]
    public void BootLoadsTheMenuWithDefaultsAndStaysInDevMode()
    {
        Boot();
        Assert.Equal("GameMenu", Application.loadedLevelName);
        Assert.IsType<KeyboardController>(game.InputDeviceController);
        AudioSource music = game.GetComponents<AudioSource>()[0];
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal("menuBackgroundMusic", music.clip.name);
        Assert.Equal(0.5f, music.volume);

        Engine.Reset();
        Boot(new Settings { devModeToggled = true, musicVolume = 0.2f });
        Frame(5);
        Assert.Equal("", Application.loadedLevelName);
        Assert.Equal(0.2f, game.GetComponents<AudioSource>()[0].volume);
    }
}
