/*
 * Exercises rapper gameplay: a door that opens once the player has touched all its triggers, and a
 * police patrol that runs, then attacks unless the player is in kamikaze mode. It also covers
 * space canons that cycle through their states and fail the level when the player stands in a
 * finished canon's area. Contacts are simulated through Engine.Collide and Engine.Trigger.
 */
using UnityEngine;
using Xunit;
using spherequest.common;
using spherequest.rapper;

public class RapperTest : GameTest
{
    [Fact]
    public void DoorOpensOnAllTriggersAndPoliceAttackUnlessKamikaze()
    {
        RapperLevel level = BuildLevel<RapperLevel, RapperCharacter>(CharacterType.RAPPER);
        RapperCharacter player = (RapperCharacter)level.player;
        player.kamikazePartikel = Add<ParticleSystem>();
        DoorMechanism door = Add<DoorMechanism>();
        door.doorClosed = new GameObject("closed");
        door.doorOpened = new GameObject("opened");
        door.triggers = new[] { Add<DoorTrigger>(), Add<DoorTrigger>() };
        foreach (DoorTrigger trigger in door.triggers) trigger.door = door;
        PolicePatrol patrol = Add<PolicePatrol>();
        GameObject point = new GameObject("point");
        point.transform.position = new Vector3(20, 0, 0);
        patrol.points = new[] { point };
        patrol.controller = Add<PoliceCharacter>();
        patrol.runAnimationName = "run";
        patrol.attackAnimationName = "attack";
        // The attack zone is created on an object carrying the police attack zone tag.
        PoliceAttackZone zone = Tagged(GameTags.TAG_POLICE_ATTACK_ZONE).AddComponent<PoliceAttackZone>();
        zone.police = patrol;
        // Fifty frames let the patrol head for its single point before anything is checked.
        Frame(50);

        // A trigger touched by the police does not count; the door opens only after the player has
        // touched both triggers.
        Engine.Collide(patrol.controller.gameObject, door.triggers[0].gameObject, ContactPhase.Enter);
        Engine.Collide(player.gameObject, door.triggers[1].gameObject, ContactPhase.Enter);
        Assert.True(door.doorClosed.activeSelf && !door.doorOpened.activeSelf);
        Engine.Collide(player.gameObject, door.triggers[0].gameObject, ContactPhase.Enter);
        Assert.True(door.doorOpened.activeSelf && !door.doorClosed.activeSelf);

        // After fifty frames the patrol is within 15 units of its point at x 20.
        Assert.True(Vector3.Distance(patrol.controller.transform.position, point.transform.position) < 15);
        Assert.True(patrol.animation.IsPlaying("run"));
        // The first kamikaze-on touch does not switch the mode; the second one does and starts the
        // particles. buttonCounter reads 2 later, after the kamikaze-off touch.
        Engine.Trigger(player.gameObject, Tagged(GameTags.TAG_RAPPER_KAMIKAZE_ON), ContactPhase.Enter);
        Assert.False(player.isKamikazeMode);
        Engine.Trigger(player.gameObject, Tagged(GameTags.TAG_RAPPER_KAMIKAZE_ON), ContactPhase.Enter);
        Assert.True(player.isKamikazeMode && player.kamikazePartikel.isPlaying);
        // In kamikaze mode, entering the attack zone leaves the patrol running; once the mode is
        // off, the same entry switches it to attack.
        Engine.Trigger(player.gameObject, zone.gameObject, ContactPhase.Enter);
        Frame();
        Assert.True(patrol.animation.IsPlaying("run"));
        Engine.Trigger(player.gameObject, Tagged(GameTags.TAG_RAPPER_KAMIKAZE_OFF), ContactPhase.Enter);
        Assert.False(player.isKamikazeMode || player.kamikazePartikel.isPlaying);
        Assert.Equal(2, player.buttonCounter);
        Engine.Trigger(player.gameObject, zone.gameObject, ContactPhase.Enter);
        Frame();
        Assert.True(patrol.animation.IsPlaying("attack"));

        // Touching the police puts the player back at the origin.
        Assert.NotEqual(Vector3.zero, player.transform.position);
        Engine.Collide(player.gameObject, patrol.controller.gameObject, ContactPhase.Enter);
        Assert.Equal(Vector3.zero, player.transform.position);
    }

    [Fact]
    public void PlayerInFinishedCanonAreaFailsTheLevel()
    {
        Boot();
        Frame(40);
        RapperLevel level = BuildLevel<RapperLevel, RapperCharacter>(CharacterType.RAPPER);
        SpaceCanonManager manager = Add<SpaceCanonManager>();
        SpaceCanon canon = Canon();
        manager.level = level;
        manager.levelSpaceCanons = new[] { canon };
        SpaceCanonTriggerArea area = Add<SpaceCanonTriggerArea>();
        area.spaceCanon = canon;
        Frame(45);
        Assert.Equal(SpaceCanonState.READY, canon.State);
        Frame(5);
        Assert.Equal(SpaceCanonState.STARTED, canon.State);
        // Standing in the area while the canon is STARTED does not fail the level. After the canon
        // reaches FINISHED, the same contact shows "You failed!".
        Engine.Trigger(level.player.gameObject, area.gameObject, ContactPhase.Stay);
        Frame(30);
        Assert.False(level.levelFinishedMenu.gameObject.activeSelf);
        Assert.Equal(SpaceCanonState.FINISHED, canon.State);
        Engine.Trigger(level.player.gameObject, area.gameObject, ContactPhase.Stay);
        Frame();
        Assert.Equal("You failed!", level.levelFinishedMenu.title.text);
        // With the menu hidden, a further contact leaves it hidden.
        level.levelFinishedMenu.gameObject.SetActive(false);
        Engine.Trigger(level.player.gameObject, area.gameObject, ContactPhase.Stay);
        Frame();
        Assert.False(level.levelFinishedMenu.gameObject.activeSelf);
    }

    [Fact]
    public void CanonCyclesThroughItsStatesAndHoldsWhilePausedAndAfterAHitch()
    {
        SpaceCanon canon = Canon();
        // With firstTime 1 and intervalTime 3, the canon fires at 1, 4 and 7 seconds: TimeToFire
        // at 0.9 and 3.9 leaves it READY, while 1, 4 and 7 start it.
        canon.intervalTime = 3;
        Frame();
        canon.TimeToFire(0.9f);
        Assert.Equal(SpaceCanonState.READY, canon.State);
        canon.TimeToFire(1);
        Frame(20);
        Assert.Equal(SpaceCanonState.STARTED, canon.State);
        // While the canon is started, the progress object grows toward the warning object's 2.5
        // scale; twenty frames in, it is between 2.1 and 2.3.
        Assert.InRange(canon.voidZone.progressObject.localScale.x, 2.1f, 2.3f);
        Frame(10);
        Assert.Equal(SpaceCanonState.FINISHED, canon.State);
        Frame(40);
        // After finishing, the canon stays FINISHED for its stay-alive time before it returns to
        // READY.
        Assert.Equal(SpaceCanonState.FINISHED, canon.State);
        Frame(10);
        Assert.Equal(SpaceCanonState.READY, canon.State);
        canon.TimeToFire(3.9f);
        Assert.Equal(SpaceCanonState.READY, canon.State);
        canon.TimeToFire(4);
        // Pausing right after firing holds the canon in STARTED for thirty frames; one frame after
        // Resume it is FINISHED.
        canon.Pause();
        Frame(30);
        Assert.Equal(SpaceCanonState.STARTED, canon.State);
        canon.Resume();
        Frame();
        Assert.Equal(SpaceCanonState.FINISHED, canon.State);
        Frame(80);
        canon.TimeToFire(7);
        Assert.Equal(SpaceCanonState.STARTED, canon.State);
        // A single 2-second frame runs past both the start-to-finish time and the stay-alive time,
        // and the next frame finds the canon READY.
        Frame(1, 2);
        Frame();
        Assert.Equal(SpaceCanonState.READY, canon.State);
    }

    /// <summary>
    /// Builds a canon that first fires at 1 s, takes 0.5 s from start to finish and stays 1 s after
    /// finishing. Its void zone has a warning object 2.5 wide.
    /// </summary>
    private static SpaceCanon Canon()
    {
        SpaceCanon canon = Add<SpaceCanon>();
        canon.firstTime = 1;
        canon.startToFinishTime = 0.5f;
        canon.stayAliveAfterFinish = 1;
        canon.voidZone = Add<VoidZone>();
        canon.voidZone.canon = canon;
        canon.voidZone.warningObject = new GameObject("warning").transform;
        canon.voidZone.warningObject.localScale = new Vector3(2.5f, 1, 2.5f);
        canon.voidZone.progressObject = new GameObject("progress").transform;
        return canon;
    }
}
