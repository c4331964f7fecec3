/*
 * The start: plays the Unity player's part for the boot scene and no more. It builds the boot
 * object as the first scene holds it, runs frames of 1/60 s until the game loads its first scene,
 * and prints what the game logged and which scene it loaded. Sound clips are blank placeholders.
 */
using System;
using System.Reflection;
using UnityEngine;
using spherequest.common;
using spherequest.common.sound;

public static class BootScene
{
    public static GameObject Build()
    {
        GameObject boot = new GameObject("GameMain");
        boot.AddComponent<AudioSource>();
        boot.AddComponent<AudioSource>();
        boot.AddComponent<AudioListener>();
        SoundManager sound = boot.AddComponent<SoundManager>();
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(sound, new AudioClip { name = field.Name });
        }
        // As the boot scene sets it: no character is chosen yet, so the menu music plays.
        boot.AddComponent<GameMain>().selectedCharacterType = CharacterType.NONE;
        return boot;
    }

    public static void Main()
    {
        string loaded = null;
        Engine.SceneLoaded += name => loaded = name;
        Build();
        for (int frame = 0; frame < 60 && loaded == null; frame++) Engine.Frame(1f / 60);
        Console.WriteLine("Loaded scene: " + (loaded ?? "none, the boot scene stays (dev mode)"));
    }
}
