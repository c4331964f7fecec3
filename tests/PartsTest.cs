/*
 * Unit tests for separate parts: the comment bubble, sound, animation managers, the smooth
 * follower, GUI scaling, the rotate script, the game-state stack and the draw areas. Most tests
 * build one component with Add and run frames. The follower, stack and draw areas are plain
 * objects called directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using spherequest.common;
using spherequest.common.gameplaystate;
using spherequest.common.gui;
using spherequest.common.input;
using spherequest.common.level;
using spherequest.common.level.character;
using spherequest.common.level.character.animation;
using spherequest.common.sound;

public class PartsTest : GameTest
{
    /// <summary>
    /// Minimal game state whose only varying value is its stack group, which is what the stack test
    /// needs.
    /// </summary>
    private class State : GamePlayState
    {
        private readonly int group;
        public State(int group) { this.group = group; }
        public override GameStateType GameStateType { get { return GameStateType.INGAME; } }
        public override int StackGroupLevel { get { return group; } }
        public override void Update() { }
        public override void Start() { }
        public override void DeviceInputAcc(float value) { }
    }

    [Fact]
    public void CommentBubbleShowsALineAndHidesAfterItsDuration()
    {
        InGameCommentUI ui = Add<InGameCommentUI>();
        ui.background = Add<Image>();
        ui.face = Add<Image>();
        ui.text = Add<Text>();
        Frame();
        // The bubble shows on the first frame, and all three parts are hidden again after 260
        // frames.
        Assert.True(ui.background.gameObject.activeSelf && ui.face.gameObject.activeSelf && ui.text.gameObject.activeSelf);
        Assert.NotEqual("", ui.text.text);
        Frame(260);
        Assert.False(ui.background.gameObject.activeSelf || ui.face.gameObject.activeSelf || ui.text.gameObject.activeSelf);
        // Each of fifty restarts picks a line different from the one just shown, so the same line
        // never appears twice in a row.
        for (int i = 0; i < 50; i++)
        {
            string last = ui.text.text;
            ui.startShow();
            Assert.NotEqual(last, ui.text.text);
        }
    }

    [Fact]
    public void LevelMusicLoopsAndAJumpPlaysItsSound()
    {
        Level level = BuildLevel<Level, PlayerCharacterController>(CharacterType.RAPPER);
        AudioSource[] sources = game.GetComponents<AudioSource>();
        // Music plays looped on the first AudioSource, and the jump sound plays on the second;
        // applySettings then sets their volumes separately.
        Assert.Equal("levelBackgroundMusic", sources[0].clip.name);
        Assert.True(sources[0].isPlaying && sources[0].loop);
        level.player.ActionTriggered(ActionButtonType.JUMP);
        Frame();
        Assert.Equal("jumpSound", sources[1].clip.name);
        Assert.True(sources[1].isPlaying);
        SoundManager.Instance.applySettings(new Settings { musicVolume = 0.25f, soundVolume = 0.75f });
        Assert.Equal(0.25f, sources[0].volume);
        Assert.Equal(0.75f, sources[1].volume);
    }

    [Fact]
    public void RapperAnimationsPlayAndTheDummyPlaysNone()
    {
        AnimationManager rapper = Add<AnimationManager>();
        rapper.selectedCharacterType = CharacterType.RAPPER;
        DummyAnimationManager dummy = Add<DummyAnimationManager>();
        dummy.selectedCharacterType = CharacterType.RAPPER;
        Frame();
        rapper.jump();
        // The dummy manager accepts the same calls but plays nothing.
        dummy.jump();
        Assert.True(rapper.animation.IsPlaying("Rapper_RIG|player_jump"));
        Assert.False(dummy.animation.IsPlaying("Rapper_RIG|player_jump"));
        rapper.walk();
        dummy.walk();
        Assert.True(rapper.animation.IsPlaying("Rapper_RIG|player_run"));
        Assert.False(dummy.animation.IsPlaying("Rapper_RIG|player_run"));
    }

    [Fact]
    public void FollowerEasesTowardAMovingTargetAndSnapsOnReset()
    {
        Frame(1, 0.1f);
        SmoothFollower follower = new SmoothFollower(0.5f);
        Vector3 first = follower.Update(new Vector3(1, 0, 0), 0.1f), position = first;
        for (int i = 2; i <= 50; i++) position = follower.Update(new Vector3(i, 0, 0), 0.1f);
        // The target moves one unit per 0.1 s step. The first step covers only part of the way to
        // x=1, and after fifty steps the follower is near the target at x=50.
        Assert.InRange(first.x, 0.1f, 0.9f);
        Assert.InRange(position.x, 49f, 51.5f);
        Vector3 reset = new Vector3(-5, 2, 1);
        // Passing true snaps straight to the target, and the next ordinary update stays there.
        Assert.Equal(reset, follower.Update(reset, 0.1f, true));
        Assert.Equal(reset, follower.Update(reset, 0.1f));
    }

    [Fact]
    public void GuiHelperScalesFromTheLayoutSize()
    {
        Engine.SetScreen(1280, 720);
        // At 1280x720 both scales come out as 1.5, so 100 layout units become 150 pixels in each
        // direction.
        Assert.Equal(150f, GUIHelper.ScaleWidth(100));
        Assert.Equal(150f, GUIHelper.ScaleHeight(100));
    }

    [Fact]
    public void RotateSpinsAroundUpAtItsSpeed()
    {
        rotate spinner = Add<rotate>();
        spinner.rotatingSpeed = 45;
        // Ten frames of 0.1 s at 45 degrees per second give 45 degrees around the y axis.
        Frame(10, 0.1f);
        Assert.Equal(45f, spinner.transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void StateStackReplacesTheSameGroupAndPopsTheTop()
    {
        GamePlayStateStack stack = new GamePlayStateStack();
        State a = new State(0), b = new State(1), c = new State(1);
        stack.Push(a);
        stack.Push(b);
        stack.Push(c);
        // b and c share group 1, so pushing c replaces b rather than stacking on it. Popping c
        // leaves a, and popping the emptied stack returns null.
        Assert.Same(c, stack.ActiveState);
        Assert.Same(c, stack.Pop());
        Assert.Same(a, stack.Pop());
        Assert.Null(stack.Pop());
    }

    [Fact]
    public void DrawAreaMapsCanvasPointsIntoTheBoxAndThroughTheMatrix()
    {
        // With canvas max (2,2), the point (1,1) maps to the middle of the box from (1,1,1) to
        // (3,5,2): x = 1 + 0.5*2 = 2 and y = 1 + 0.5*4 = 3, while z 0 gives the box's minimum z of
        // 1.
        DrawArea area = new DrawArea(new Vector3(1, 1, 1), new Vector3(3, 5, 2)) { canvasMax = new Vector2(2, 2) };
        Assert.Equal(new Vector3(2, 3, 1), area.Point(new Vector3(1, 1, 0)));
        // The unit point scaled into the 10x20x30 box gives (5,5,15), and the matrix then
        // translates it by (1,2,3) to (6,7,18).
        DrawArea3D area3D = new DrawArea3D(Vector3.zero, new Vector3(10, 20, 30), Matrix4x4.TRS(new Vector3(1, 2, 3), Quaternion.identity, Vector3.one));
        Assert.Equal(new Vector3(6, 7, 18), area3D.Point(new Vector3(0.5f, 0.25f, 0.5f)));
    }
}
