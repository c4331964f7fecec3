/*
 * Boots the game with stored Settings and wires a SettingsMenu to new sliders and toggles. It then
 * checks that the controls show the stored values, that one change is saved without altering the
 * other values and reaches the game's first AudioSource, and that going back loads GameMenu. It
 * also checks that an unreadable settings file loads as default Settings.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using spherequest.common;

public class SettingsTest : GameTest
{
    [Fact]
    public void SettingsShowTheStoredValuesAndSaveAChangeWithoutTouchingTheOthers()
    {
        Boot(new Settings { musicVolume = 0.3f, soundVolume = 0.7f, controlsToggled = true });
        SettingsMenu menu = Add<SettingsMenu>();
        menu.musicVolumeSlider = Add<Slider>();
        menu.soundVolumeSlider = Add<Slider>();
        menu.controlsToggle = Add<Toggle>();
        menu.devModeToggle = Add<Toggle>();
        // One frame lets the menu copy the stored values into its controls.
        Frame();
        Assert.Equal(0.3f, menu.musicVolumeSlider.value);
        Assert.Equal(0.7f, menu.soundVolumeSlider.value);
        Assert.True(menu.controlsToggle.isOn);
        Assert.False(menu.devModeToggle.isOn);

        menu.musicVolumeSlider.value = 0.4f;
        menu.onMusicVolumeChanged();
        string file = Path.Combine(dataPath, "gameSettings.dat");
        Settings saved = JsonUtility.FromJson<Settings>(File.ReadAllText(file));
        Assert.Equal(0.4f, saved.musicVolume);
        Assert.Equal(0.7f, saved.soundVolume);
        Assert.True(saved.controlsToggled);
        Assert.Equal(0.4f, game.GetComponents<AudioSource>()[0].volume);

        // The dev-mode change is made after asking to go back but before the next frame, and it is
        // still saved.
        menu.onNavigateBack();
        menu.devModeToggle.isOn = true;
        menu.onDevModeToggled();
        Frame();
        Assert.True(menu == null && Application.loadedLevelName == "GameMenu");
        Assert.True(new SettingsPersistence().load().devModeToggled);

        File.WriteAllText(file, "not json");
        // Both sides are compared through their JSON form.
        Assert.Equal(JsonUtility.ToJson(new Settings()), JsonUtility.ToJson(new SettingsPersistence().load()));
    }
}
