/*
 * Drives PhoneController and its button adapter directly and records every action they emit
 * through a listener, then compares the recorded sequence. Each test creates a fresh controller
 * that has already run twenty frames. Timing rules are probed by spacing button hits apart with
 * Frame calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using spherequest.common;
using spherequest.common.input;
using spherequest.common.level;
using spherequest.common.level.character;

public class InputTest : GameTest
{
    private class Recorder : IInputDeviceActionButtonListener
    {
        /// <summary>
        /// Keeps events in arrival order, so the asserts check both which actions fired and in what
        /// order.
        /// </summary>
        public readonly List<ActionButtonType> events = new List<ActionButtonType>();
        public void ActionTriggered(ActionButtonType type) { events.Add(type); }
    }

    private readonly Recorder recorder = new Recorder();

    private PhoneController Phone()
    {
        PhoneController phone = new PhoneController();
        phone.AddListener(recorder);
        Frame(20);
        return phone;
    }

    [Fact]
    public void ASecondStrafeTouchSoonAfterDodges()
    {
        PhoneController phone = Phone();
        phone.strafeLeftButtonHit(TouchPhase.Began);
        // The stationary phase after the first Began adds no event; only that Began yields
        // STRAFE_LEFT.
        phone.strafeLeftButtonHit(TouchPhase.Stationary);
        Frame(5);
        // A second left Began five frames after the first becomes DODGE_LEFT instead of another
        // strafe.
        phone.strafeLeftButtonHit(TouchPhase.Began);
        phone.strafeRightButtonHit(TouchPhase.Began);
        Frame(5);
        phone.strafeRightButtonHit(TouchPhase.Began);
        Frame(20);
        phone.strafeRightButtonHit(TouchPhase.Began);
        // Of the three right Began hits, only the one five frames after the previous right hit
        // appears, as DODGE_RIGHT. The immediate one and the one twenty frames later add nothing.
        Assert.Equal(new[] { ActionButtonType.STRAFE_LEFT, ActionButtonType.DODGE_LEFT, ActionButtonType.DODGE_RIGHT }, recorder.events);
    }

    [Fact]
    public void ATouchOutsideTheZonesTogglesPause()
    {
        BuildLevel<Level, PlayerCharacterController>(CharacterType.ROBOT);
        PhoneController phone = Phone();
        // A touch at (100,100) leaves the time scale at 1, while one at (960,540) pauses the game.
        Engine.SetTouches(new Touch { position = new Vector2(100, 100), phase = TouchPhase.Began });
        phone.Update();
        Assert.Equal(1f, Time.timeScale);
        Engine.SetTouches(new Touch { position = new Vector2(960, 540), phase = TouchPhase.Began });
        phone.Update();
        Assert.Equal(0f, Time.timeScale);
        // Pausing reaches the active level as well as Time.timeScale.
        Assert.True(game.ActiveLevel.IsPaused);
    }

    [Fact]
    public void JumpIsSentOnceWithinJumpSeconds()
    {
        PhoneController phone = Phone();
        phone.jumpButtonHit(TouchPhase.Began);
        // A second jump five frames later is dropped, but a third after another five frames
        // counts. The jump window therefore ends between five and ten frames.
        Frame(5);
        phone.jumpButtonHit(TouchPhase.Began);
        Assert.Equal(new[] { ActionButtonType.JUMP }, recorder.events);
        Frame(5);
        phone.jumpButtonHit(TouchPhase.Began);
        Assert.Equal(2, recorder.events.Count);
    }

    [Fact]
    public void ButtonAdapterSendsTheButtonsEvents()
    {
        PhoneControllerButtonAdapter adapter = Add<PhoneControllerButtonAdapter>();
        adapter.Controller = Phone();
        adapter.onLeftJumpBtnTouched("");
        Frame();
        adapter.onRightJumpBtnTouched("");
        Frame();
        adapter.onLeftJumpBtnReleased("");
        adapter.onRightJumpBtnReleased("");
        adapter.onStafeRightBtnTouched("");
        Frame(2);
        adapter.onBreakBtnTouched("");
        Frame();
        adapter.onStrafeRightBtnReleased("");
        adapter.onBreakBtnReleased("");
        // Expects JUMP from the left jump and DUCK from the right jump, then two STRAFE_RIGHT
        // while the strafe button stays held, BREAK, and WALK once break is released. The jump
        // releases add nothing.
        Assert.Equal(new[] { ActionButtonType.JUMP, ActionButtonType.DUCK, ActionButtonType.STRAFE_RIGHT, ActionButtonType.STRAFE_RIGHT, ActionButtonType.BREAK, ActionButtonType.WALK }, recorder.events);
    }
}
