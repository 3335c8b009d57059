/*
 * Tests the player's movement components: walking, sprint stamina, jumping with buffer and coyote
 * time, mouse look, head bob, tilt, hand sway and footsteps. The builder helpers add each
 * component through Add, so helpers asking for the same type share one instance. Each component
 * gets fixed settings that the expected numbers depend on. Input is fed by pressing actions and
 * setting mouse axes, and the engine is stepped by frames or seconds before asserting.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScene;

public class PlayerTests
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so each test gets its own scene.
    /// </summary>
    private readonly GameScene _scene = new GameScene();

    private static PlayerMovement Walker(GameScene scene, float speed = 5f) =>
        scene.Add<PlayerMovement>().Set("canMove", true).Set("movementSpeed", speed);

    private static PlayerJump Jumper(GameScene scene) =>
        scene.Add<PlayerJump>().Set("jumpForce", 5f).Set("groundPoint", scene.Feet).Set("groundLayer", 1 << GroundLayer);

    private static (Slider, Image) Sprinter(GameScene scene)
    {
        var bar = (Make<Slider>(), Make<Image>());
        scene.Add<PlayerSprinting>().Set("depletionRate", 1f).Set("regainRate", 0.5f).Set("speedMultiplier", 2f)
            .Set("staminaUI", bar.Item1).Set("staminaColor", bar.Item2).Set("cooldownColor", Color.red);
        return bar;
    }

    private static PlayerRotation Looker(GameScene scene) =>
        scene.Add<PlayerRotation>().Set("playerCamera", scene.Camera).Set("playerBody", scene.Player.transform)
            .Set("playerMovement", scene.Add<PlayerMovement>());

    private static AudioSource Footsteps(GameScene scene, PhysicsMaterial material)
    {
        var source = Make<AudioSource>();
        // FootstepMaterial is a non-public nested type, so the entry is built by reflection. It
        // maps the given physics material to a RandomSound with one clip that plays through the
        // returned source.
        var entry = Activator.CreateInstance(typeof(PlayerFootsteps).GetNestedType("FootstepMaterial", BindingFlags.NonPublic))
            .Set("PhysMaterial", material).Set("AudioPlayer", Make<RandomSound>().Set("audioSource", source).Set("clips", new[] { new AudioClip() }));
        scene.Add<PlayerFootsteps>().Set("stepTiming", 0.09f).Set("groundPoint", scene.Feet).Set("layerMask", 1 << GroundLayer)
            .Set("footstepMaterials", new[] { entry });
        return source;
    }

    private static void Move(GameScene scene, float x, float y) => scene.Inputs.PlayerMovement.Movement.Press(new Vector2(x, y));

    private static void Jump(GameScene scene)
    {
        scene.Inputs.PlayerMovement.Jump.Press();
        scene.Inputs.PlayerMovement.Jump.Release();
    }

    private static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.05f);

    [Fact]
    public void WalkDrivesTheBodyInItsFrame()
    {
        var movement = Walker(_scene, 20f);
        _scene.Player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        _scene.Load();
        // With the body yawed 90 degrees, input of right 1 and forward 1 maps to world (1, 0, -1).
        // At speed 20 along that diagonal, the full velocity is 20/√2 ≈ 14.14 per axis. The test
        // expects half of that on the first frame and the full value on the second.
        Move(_scene, 1f, 1f);
        Engine.Frame();
        Near(new Vector3(10f, 0f, -10f), _scene.Body.linearVelocity);
        Engine.Frame();
        Near(new Vector3(14.14f, 0f, -14.14f), _scene.Body.linearVelocity);
        _scene.Inputs.PlayerMovement.Movement.Release();
        // After movement is released, a kinematic ship moving at (0, 0, 1) should give the body
        // its velocity. With canMove off, new input must not change that velocity.
        movement.AttachToShip(Make<Rigidbody>().Set("isKinematic", true).Set("linearVelocity", Vector3.forward));
        Engine.Run(0.1f);
        Near(Vector3.forward, _scene.Body.linearVelocity);
        movement.canMove = false;
        Move(_scene, 1f, 1f);
        Engine.Frame();
        Near(Vector3.forward, _scene.Body.linearVelocity);
    }

    [Fact]
    public void SprintDrainsStaminaThenLocksUntilSixtyPercent()
    {
        Walker(_scene, 2f);
        var (slider, image) = Sprinter(_scene);
        _scene.Load();
        Move(_scene, 0f, 1f);
        _scene.Inputs.PlayerMovement.Sprinting.Press();
        Engine.Run(0.6f);
        // The speed multiplier of 2 doubles the walk speed of 2 to 4 along z.
        Assert.Equal(4f, _scene.Body.linearVelocity.z, 1);
        Assert.Equal(0.42f, slider.value, 2);
        // Once stamina runs out, the bar turns the red cooldown colour and speed falls back to 2.
        // 0.3 s later the colour has changed and speed is above 3 again, while the bar is still
        // below 0.6.
        Engine.Run(1.6f);
        Assert.True(slider.value > 0.55f && image.color == Color.red);
        Assert.Equal(2f, _scene.Body.linearVelocity.z, 2);
        Engine.Run(0.3f);
        Assert.NotEqual(Color.red, image.color);
        Assert.True(_scene.Body.linearVelocity.z > 3f && slider.value < 0.6f);
    }

    [Fact]
    public void JumpLeavesTheGroundAndGravityPullsFasterInTheAir()
    {
        Jumper(_scene);
        _scene.Add<PlayerGravity>().Set("groundPoint", _scene.Feet).Set("groundLayer", 1 << GroundLayer);
        _scene.Load();
        Engine.Frame();
        Jump(_scene);
        Engine.Run(0.1f);
        Assert.True(_scene.Body.position.y > 1.4f);
        Engine.Frame();
        Assert.True(_scene.Body.position.y < 1.1f);
    }

    [Fact]
    public void BufferExpiresOrJumpsOnLandingAndCoyoteJumpOnlyAfterWalkingOffAnEdge()
    {
        Walker(_scene);
        Jumper(_scene);
        _scene.Add<PlayerJumpBuffer>().Set("bufferTime", 0.15f);
        _scene.Add<PlayerJumpCoyote>().Set("coyoteTime", 0.2f);
        // Adds a 2 by 1 by 2 block with its top at y 1 over x and z from -1 to 1. The player
        // placed at y 2 has the bottom of its box resting on the block.
        Ground(Vector3.up * 0.5f, new Vector3(2f, 1f, 2f));
        _scene.Player.transform.position = Vector3.up * 2f;
        _scene.Load();
        Engine.Frame();
        Jump(_scene);
        Engine.Run(0.2f);
        Jump(_scene);
        Engine.Run(1f);
        // After the first jump and a second press 0.2 s into it, the body is expected to be back
        // on the block at y 2 rather than jumping again.
        Assert.Equal(2f, _scene.Body.position.y, 3);
        Jump(_scene);
        Engine.Run(0.85f);
        Jump(_scene);
        Engine.Run(0.2f);
        Jump(_scene);
        Engine.Frame();
        Assert.InRange(_scene.Body.linearVelocity.y, 1f, 4f);
        Engine.Run(1f);
        // Walking right off the block, whose edge is at x 1, and then pressing jump within the 0.2
        // s coyote time is expected to give an upward velocity of 4.8.
        Move(_scene, 1f, 0f);
        Engine.Run(0.3f);
        Jump(_scene);
        Engine.Frame();
        Assert.Equal(4.8f, _scene.Body.linearVelocity.y, 2);
    }

    [Fact]
    public void MouseLooksCameraStopsFollowsAndFovWidens()
    {
        Walker(_scene);
        Sprinter(_scene);
        var look = Looker(_scene);
        var body = _scene.Player.transform;
        _scene.Controller.Set("playerRotation", look);
        _scene.Load();
        // Mouse X of 10 is expected to yaw the body to 20 degrees. Mouse Y of 5 is expected to
        // pitch the camera to 350, which is 10 degrees up.
        Input.SetAxis("Mouse X", 10f);
        Input.SetAxis("Mouse Y", 5f);
        Engine.Frame();
        Assert.Equal(20f, body.eulerAngles.y, 2);
        Assert.Equal(350f, _scene.Camera.transform.localEulerAngles.x, 2);
        _scene.Controller.DisableInput();
        Engine.Frame();
        Assert.Equal(20f, body.eulerAngles.y, 2);
        _scene.Controller.EnableInput();
        Input.SetAxis("Mouse X", 0f);
        // The target at (20, 1, 0) lies along +x from the player at the origin, so the body should
        // turn to yaw 90.
        look.SetToFollow(Child<Transform>("Target", null, new Vector3(20f, 1f, 0f)));
        Engine.Run(3f);
        Assert.Equal(90f, body.eulerAngles.y, 0);
        Move(_scene, 0f, 1f);
        _scene.Inputs.PlayerMovement.Sprinting.Press();
        Engine.Run(0.6f);
        Assert.Equal(75f + 32f, _scene.Camera.fieldOfView, 2);
    }

    [Fact]
    public void InvertedPitchAndYawAreClamped()
    {
        Looker(_scene).Set("invertCamera", true).Set("maxYawAngle", 30f);
        _scene.Load();
        // With invertCamera on and maxYawAngle 30, a yaw of -100 is clamped to -30, which reads
        // back as 330.
        Input.SetAxis("Mouse X", -100f);
        Input.SetAxis("Mouse Y", 100f);
        Engine.Run(0.04f);
        Assert.Equal(330f, _scene.Player.transform.eulerAngles.y, 2);
        Assert.Equal(50f, _scene.Camera.transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void HeadBobsAndTiltsAndHandsSway()
    {
        Walker(_scene);
        var joint = _scene.Camera.transform;
        _scene.Add<PlayerHeadBob>().Set("joint", joint);
        var head = Child<Transform>("Head", _scene.Player.transform);
        _scene.Add<PlayerHeadTilt>().Set("target", head).Set("sideTiltAmount", 5f);
        var crosshair = Make<RectTransform>();
        var hands = Child<PlayerHandSway>("Hands", joint).Set("crosshair", crosshair).Set("smooth", 10f).Set("swayMultiplier", 2f);
        _scene.Load();
        // Moving right with mouse X at 1 for one second should drive the bob, a 5 degree side tilt
        // read as 355, and the hand and crosshair sway. After release, the tilt eases back toward
        // 0 and the joint returns to x 0.
        Move(_scene, 1f, 0f);
        Input.SetAxis("Mouse X", 1f);
        Engine.Run(1f);
        Assert.Equal(-0.082f, joint.localPosition.x, 3);
        Assert.Equal(355f, head.localEulerAngles.z, 2);
        Assert.Equal(2f, hands.transform.localEulerAngles.y, 1);
        Assert.Equal(20f, crosshair.localPosition.x, 0);
        _scene.Inputs.PlayerMovement.Movement.Release();
        Engine.Run(0.1f);
        Assert.Equal(357f, head.localEulerAngles.z, 0);
        Engine.Run(1f);
        Assert.Equal(0f, joint.localPosition.x, 3);
    }

    [Fact]
    public void FootstepsPlayOnlyOnAMappedMaterial()
    {
        var stone = new PhysicsMaterial();
        // A thin stone tile covers the ground. Only stone is mapped in Footsteps, so switching the
        // tile to another material or to none must add no plays.
        var tile = Ground(Vector3.up * 0.05f, new Vector3(40f, 0.1f, 40f), stone);
        Walker(_scene);
        Jumper(_scene);
        Sprinter(_scene);
        var source = Footsteps(_scene, stone);
        _scene.Load();
        Engine.Frame();
        Jump(_scene);
        Engine.Run(1.2f);
        Move(_scene, 0f, 1f);
        Engine.Run(0.5f);
        Assert.Equal(6, source.PlayCount);
        _scene.Inputs.PlayerMovement.Sprinting.Press();
        Engine.Run(1f);
        Assert.True(source.PlayCount > 16);
        var steps = source.PlayCount;
        tile.sharedMaterial = new PhysicsMaterial();
        Engine.Run(0.2f);
        tile.sharedMaterial = null;
        Engine.Run(0.2f);
        Assert.Equal(steps, source.PlayCount);
    }
}
