/*
 * Drives a robot player with keyboard taps and simulated collisions, checking strafing, dodge ammo
 * and distance, jumping, braking, turning, ducking height and the hit animation and sound. A
 * second test checks that a computer character runs straight, turns by about its set angle and
 * keeps running along the new heading.
 */
using UnityEngine;
using Xunit;
using spherequest.common;
using spherequest.common.level;
using spherequest.common.level.character;
using spherequest.common.level.character.animation;

public class CharacterTest : GameTest
{
    /// <summary>
    /// Holds the key for the given number of frames, then runs one frame with it released so that
    /// code watching for the key going up sees the change.
    /// </summary>
    private static void Tap(KeyCode key, int frames = 1)
    {
        Engine.Press(key);
        Frame(frames);
        Engine.Release(key);
        Frame();
    }

    [Fact]
    public void KeysStrafeDodgeJumpBrakeTurnDuckAndHit()
    {
        PlayerCharacterController p = BuildLevel<Level, PlayerCharacterController>(CharacterType.ROBOT).player;
        Animation anim = p.animationHanlder.animation;
        Frame(15);
        float x = p.transform.position.x;
        Tap(KeyCode.Q);
        Assert.True(p.transform.position.x < x && anim.IsPlaying("Springbot_RENNEN"));

        Tap(KeyCode.E);
        x = p.transform.position.x;
        Engine.Press(KeyCode.E);
        Frame();
        Assert.Equal(2f / 3, p.DodgeAmmoPercent);
        float step = p.transform.position.x - x;
        x = p.transform.position.x;
        Frame();
        Engine.Release(KeyCode.E);
        // The frame after the second press should move by the ordinary one-frame step plus
        // dodgeDistance, compared to three decimal places.
        Assert.Equal(p.dodgeDistance + step, p.transform.position.x - x, 3);

        Tap(KeyCode.Space);
        Assert.True(p.rigidbody.velocity.y > 0 && anim.IsPlaying("Springbot_SPRUNG_1"));
        Engine.Collide(p.gameObject, Tagged(GameTags.TAG_WORLD), ContactPhase.Enter);
        Frame();
        Assert.True(p.rigidbody.velocity.y == 0 && anim.IsPlaying("Springbot_RENNEN"));

        Engine.Press(KeyCode.DownArrow);
        Frame(2);
        Assert.Equal(0f, p.rigidbody.velocity.z);
        Engine.Release(KeyCode.DownArrow);
        Frame(2);
        Assert.True(p.rigidbody.velocity.z > 0);

        Engine.Press(KeyCode.RightArrow);
        Frame(10);
        Engine.Release(KeyCode.RightArrow);
        Assert.True(p.transform.forward.x > 0.2f);

        CapsuleCollider capsule = p.GetComponent<CapsuleCollider>();
        Tap(KeyCode.X);
        Assert.Equal(1f, capsule.height);
        // At 0.02 seconds a frame this is the ducking time in frames, and the cast truncates, so
        // the two extra frames make sure ducking has ended; for example 0.5 seconds gives 25 + 2 =
        // 27 frames.
        Frame((int)(p.duckingDurationSeconds / 0.02f) + 2);
        Assert.Equal(2f, capsule.height);

        Engine.Collide(p.gameObject, Tagged(GameTags.TAG_OBSTACLE), ContactPhase.Enter);
        // Index 1 is taken as the effects source, while index 0 is the music source that BootTest
        // checks.
        AudioSource effects = game.GetComponents<AudioSource>()[1];
        Assert.True(anim.IsPlaying("Springbot_VERLETZT_1") && effects.isPlaying);
        Assert.Equal("obstacleCollisionSound", effects.clip.name);
    }

    [Fact]
    public void ComputerCharacterRunsTurnsByItsAngleAndRunsOn()
    {
        ComputerCharacterController c = Add<ComputerCharacterController>();
        c.animationHanlder = Add<DummyAnimationManager>();
        c.turnTime = 1;
        c.turnAngleDeg = 90;
        // Fifty frames of 0.02 seconds make one second of game time, and by then the character
        // must still face straight ahead while having run past z = 5.
        Frame(50);
        Assert.True(c.transform.forward == Vector3.forward && c.transform.position.z > 5);
        Frame(60);
        Vector3 turned = c.transform.forward;
        Assert.InRange(Vector3.Angle(Vector3.forward, turned), 87, 93);
        Vector3 start = c.transform.position;
        Frame(30);
        Assert.True(c.transform.forward == turned);
        Assert.True(Vector3.Angle(turned, c.transform.position - start) < 1);
    }
}
