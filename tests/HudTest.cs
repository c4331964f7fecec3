/*
 * Checks the in-level HUD and the on-screen controller GUI against the game settings. Each test
 * builds a level through the GameTest helpers, wires the UI components by hand, runs frames, and
 * then reads the resulting text, colours and fill amounts. Engine.Reset followed by a second Boot
 * lets one method compare a default boot with a dev-mode boot.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using spherequest.common;
using spherequest.common.gui;
using spherequest.common.input;
using spherequest.common.level;
using spherequest.common.level.character;

public class HudTest : GameTest
{
    [Fact]
    public void HudShowsTimeAmmoFpsInDevModeAndElectronForRobot()
    {
        SimpleHUD hud = Hud(CharacterType.RAPPER);
        Assert.Equal(SimpleHUD.timeString(hud.activeLevel.ElapsedTime), hud.textTime.text);
        // 75.5 seconds splits into 1 minute and 15.5 seconds, so the string pads minutes and
        // seconds to two digits and keeps two decimals.
        Assert.Equal("01:15.50", SimpleHUD.timeString(75.5f));
        // Without dev mode the FPS text stays empty; the robot case below shows it filled once dev
        // mode is on.
        Assert.Equal("", hud.textFPS.text);
        Assert.False(hud.electronImage.enabled);
        hud.activeLevel.player.ActionTriggered(ActionButtonType.DODGE_LEFT);
        // The frame between the dodge and the check gives the HUD an update in which to refresh
        // the fill amount before it is read.
        Frame();
        Assert.Equal(2f / 3, hud.dodgeAmmo.fillAmount);

        // Clears the engine state so that the second Boot starts from fresh settings with dev mode
        // on.
        Engine.Reset();
        Boot(new Settings { devModeToggled = true });
        hud = Hud(CharacterType.ROBOT);
        Assert.Equal("50", hud.textFPS.text);
        Assert.True(hud.electronImage.enabled);
        // Before any electron is collected, the robot's electron image has a non-white tint; the
        // collected callback turns it white.
        Assert.NotEqual(Color.white, hud.electronImage.color);
        hud.onElectronCollected();
        Assert.Equal(Color.white, hud.electronImage.color);
    }

    [Fact]
    public void ControllerGuiFollowsControlsSettingAndShowsTouchesInDevMode()
    {
        Boot(new Settings { controlsToggled = false });
        // GuiLevel attaches the ControllerGUI during Awake, so it is already wired when BuildLevel
        // returns.
        ControllerGUI gui = BuildLevel<GuiLevel, PlayerCharacterController>(CharacterType.RAPPER).controllerGUI;
        Engine.SetTouches(new Touch { position = new Vector2(10, 10) });
        Frame();
        // With controls hidden, the bottom zone stays fully transparent and no touch text is
        // written, even though a touch is present.
        Assert.Equal(new Color(0, 0, 0, 0), gui.bottom.color);
        Assert.Equal("", gui.touchInfo.text);

        Engine.Reset();
        Boot(new Settings { devModeToggled = true });
        GuiLevel level = BuildLevel<GuiLevel, PlayerCharacterController>(CharacterType.RAPPER);
        gui = level.controllerGUI;
        AbstractInputDeviceController controller = level.InputController;
        Rect strafe = controller.STRAFE_RECT_LEFT;
        // The touch sits at the centre of the left strafe rectangle, so it lands inside that zone
        // whatever its size.
        Engine.SetTouches(new Touch { position = new Vector2(strafe.x + strafe.width / 2, strafe.y + strafe.height / 2) });
        Engine.Press(KeyCode.DownArrow);
        Engine.Press(KeyCode.LeftArrow);
        Frame();
        Assert.Equal(Color.white, gui.bottom.color);
        Assert.EndsWith("// STRAFE_LEFT", gui.touchInfo.text);
        // Down and left arrows held together register as BREAK with acceleration 1, stamped with
        // the controller's last fire time.
        Assert.Equal("[" + controller.LastFiredTime + "] BREAK\nAcc: 1", gui.eventInfo.text);
    }

    /// <summary>
    /// Builds a level for the given character, then adds a SimpleHUD with fresh Text and Image
    /// parts. It runs ten frames so the HUD has updated before the caller reads it.
    /// </summary>
    private SimpleHUD Hud(CharacterType type)
    {
        Level level = BuildLevel<Level, PlayerCharacterController>(type);
        SimpleHUD hud = Add<SimpleHUD>();
        hud.activeLevel = level;
        hud.textFPS = Add<Text>();
        hud.textTime = Add<Text>();
        hud.dodgeAmmo = Add<Image>();
        hud.electronImage = Add<Image>();
        Frame(10);
        return hud;
    }

    /// <summary>
    /// Level subtype that creates the ControllerGUI and fills in every Text and Image it reads.
    /// </summary>
    private class GuiLevel : Level
    {
        protected override void Awake()
        {
            base.Awake();
            // On the boot object, which comes first, so that the GUI starts before the level.
            controllerGUI = GameMain.Instance.gameObject.AddComponent<ControllerGUI>();
            controllerGUI.activeLevel = this;
            controllerGUI.touchInfo = Add<Text>();
            controllerGUI.eventInfo = Add<Text>();
            controllerGUI.upperLeft = Add<Image>();
            controllerGUI.upperRight = Add<Image>();
            controllerGUI.lowerLeft = Add<Image>();
            controllerGUI.lowerRight = Add<Image>();
            controllerGUI.bottom = Add<Image>();
        }
    }
}
