/*
 * Checks the robot's electron loop: the player picks an electron up from its area, carries it to
 * the landing place, and a reset object returns a carried electron to its area. Once every
 * electron has been released, the level finishes with three stars. The HUD is wired to the player
 * so that the electron light can be checked along the way.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using spherequest.common;
using spherequest.common.gui;
using spherequest.robot;

public class RobotTest : GameTest
{
    [Fact]
    public void ElectronsBroughtToTheLandingPlaceFinishAndAResetSendsThemBack()
    {
        RobotLevel level = BuildLevel<RobotLevel, RobotCharacter>(CharacterType.ROBOT);
        RobotCharacter player = (RobotCharacter)level.player;
        SimpleHUD hud = player.gui = Add<SimpleHUD>();
        hud.textFPS = Add<Text>();
        hud.textTime = Add<Text>();
        hud.dodgeAmmo = Add<Image>();
        hud.electronImage = Add<Image>();
        hud.activeLevel = level;
        level.levelElectrons = new Electron[2];
        ElectronArea[] areas = new ElectronArea[2];
        for (int i = 0; i < 2; i++)
        {
            // Each area carries the electron tag and sits 5 units apart at z 20; each electron is
            // linked to its own area.
            areas[i] = Tagged(GameTags.TAG_ELECTRON).AddComponent<ElectronArea>();
            areas[i].transform.position = new Vector3(5 * i, 0, 20);
            level.levelElectrons[i] = Add<Electron>();
            level.levelElectrons[i].area = areas[i];
        }
        level.landingPlace = Tagged("Untagged").AddComponent<LandingPlace>();
        level.landingPlace.robotLevel = level;
        GameObject reset = Add<RobotResetObject>().gameObject;
        Frame(10);
        Image light = hud.electronImage;
        // Before any pickup, the electron light is enabled but translucent.
        Assert.True(light.enabled && light.color.a < 1);

        Engine.Trigger(player.gameObject, areas[0].gameObject, ContactPhase.Enter);
        Assert.True(player.ElectronCollected && light.color == Color.white && !areas[0].gameObject.activeSelf);
        Assert.NotEqual(Vector3.zero, player.transform.position);
        // Hitting the reset object while carrying an electron puts it back in its area as FREE. It
        // also clears the carry flag, dims the light and moves the player to the origin.
        Engine.Collide(player.gameObject, reset, ContactPhase.Enter);
        Assert.True(areas[0].gameObject.activeSelf && !player.ElectronCollected && light.color.a < 1);
        Assert.Equal(ElectronState.FREE, level.levelElectrons[0].State);
        Assert.Equal(Vector3.zero, player.transform.position);

        // Each electron goes from FREE to COLLECTED on entering its area, then to RELEASED at the
        // landing place. The level finishes only after the second release.
        for (int i = 0; i < 2; i++)
        {
            Frame();
            Engine.Trigger(player.gameObject, areas[i].gameObject, ContactPhase.Enter);
            Assert.Equal(ElectronState.COLLECTED, level.levelElectrons[i].State);
            Assert.False(level.levelFinishedMenu.gameObject.activeSelf);
            Engine.Trigger(player.gameObject, level.landingPlace.gameObject, ContactPhase.Enter);
            Assert.Equal(ElectronState.RELEASED, level.levelElectrons[i].State);
            Assert.True(!player.ElectronCollected && light.color.a < 1);
        }
        Assert.True(level.levelFinishedMenu.gameObject.activeSelf);
        Assert.Equal(3, game.ScoreBoard.getScore(CharacterType.ROBOT, 1).StarCount);
    }
}
