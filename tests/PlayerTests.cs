using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScene;

public class PlayerTests
{
    private readonly GameScene scene = new GameScene();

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
        var movement = Walker(scene, 20f);
        scene.Player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        scene.Load();
        Move(scene, 1f, 1f);
        Engine.Frame();
        Near(new Vector3(10f, 0f, -10f), scene.Body.linearVelocity);
        Engine.Frame();
        Near(new Vector3(14.14f, 0f, -14.14f), scene.Body.linearVelocity);
        scene.Inputs.PlayerMovement.Movement.Release();
        movement.AttachToShip(Make<Rigidbody>().Set("isKinematic", true).Set("linearVelocity", Vector3.forward));
        Engine.Run(0.1f);
        Near(Vector3.forward, scene.Body.linearVelocity);
        movement.canMove = false;
        Move(scene, 1f, 1f);
        Engine.Frame();
        Near(Vector3.forward, scene.Body.linearVelocity);
    }

    [Fact]
    public void SprintDrainsStaminaThenLocksUntilSixtyPercent()
    {
        Walker(scene, 2f);
        var (slider, image) = Sprinter(scene);
        scene.Load();
        Move(scene, 0f, 1f);
        scene.Inputs.PlayerMovement.Sprinting.Press();
        Engine.Run(0.6f);
        Assert.Equal(4f, scene.Body.linearVelocity.z, 1);
        Assert.Equal(0.42f, slider.value, 2);
        Engine.Run(1.6f);
        Assert.True(slider.value > 0.55f && image.color == Color.red);
        Assert.Equal(2f, scene.Body.linearVelocity.z, 2);
        Engine.Run(0.3f);
        Assert.NotEqual(Color.red, image.color);
        Assert.True(scene.Body.linearVelocity.z > 3f && slider.value < 0.6f);
    }

    [Fact]
    public void JumpLeavesTheGroundAndGravityPullsFasterInTheAir()
    {
        Jumper(scene);
        scene.Add<PlayerGravity>().Set("groundPoint", scene.Feet).Set("groundLayer", 1 << GroundLayer);
        scene.Load();
        Engine.Frame();
        Jump(scene);
        Engine.Run(0.1f);
        Assert.True(scene.Body.position.y > 1.4f);
        Engine.Frame();
        Assert.True(scene.Body.position.y < 1.1f);
    }

    [Fact]
    public void BufferExpiresOrJumpsOnLandingAndCoyoteJumpOnlyAfterWalkingOffAnEdge()
    {
        Walker(scene);
        Jumper(scene);
        scene.Add<PlayerJumpBuffer>().Set("bufferTime", 0.15f);
        scene.Add<PlayerJumpCoyote>().Set("coyoteTime", 0.2f);
        Ground(Vector3.up * 0.5f, new Vector3(2f, 1f, 2f));
        scene.Player.transform.position = Vector3.up * 2f;
        scene.Load();
        Engine.Frame();
        Jump(scene);
        Engine.Run(0.2f);
        Jump(scene);
        Engine.Run(1f);
        Assert.Equal(2f, scene.Body.position.y, 3);
        Jump(scene);
        Engine.Run(0.85f);
        Jump(scene);
        Engine.Run(0.2f);
        Jump(scene);
        Engine.Frame();
        Assert.InRange(scene.Body.linearVelocity.y, 1f, 4f);
        Engine.Run(1f);
        Move(scene, 1f, 0f);
        Engine.Run(0.3f);
        Jump(scene);
        Engine.Frame();
        Assert.Equal(4.8f, scene.Body.linearVelocity.y, 2);
    }

    [Fact]
    public void MouseLooksCameraStopsFollowsAndFovWidens()
    {
        Walker(scene);
        Sprinter(scene);
        var look = Looker(scene);
        var body = scene.Player.transform;
        scene.Controller.Set("playerRotation", look);
        scene.Load();
        Input.SetAxis("Mouse X", 10f);
        Input.SetAxis("Mouse Y", 5f);
        Engine.Frame();
        Assert.Equal(20f, body.eulerAngles.y, 2);
        Assert.Equal(350f, scene.Camera.transform.localEulerAngles.x, 2);
        scene.Controller.DisableInput();
        Engine.Frame();
        Assert.Equal(20f, body.eulerAngles.y, 2);
        scene.Controller.EnableInput();
        Input.SetAxis("Mouse X", 0f);
        look.SetToFollow(Child<Transform>("Target", null, new Vector3(20f, 1f, 0f)));
        Engine.Run(3f);
        Assert.Equal(90f, body.eulerAngles.y, 0);
        Move(scene, 0f, 1f);
        scene.Inputs.PlayerMovement.Sprinting.Press();
        Engine.Run(0.6f);
        Assert.Equal(75f + 32f, scene.Camera.fieldOfView, 2);
    }

    [Fact]
    public void InvertedPitchAndYawAreClamped()
    {
        Looker(scene).Set("invertCamera", true).Set("maxYawAngle", 30f);
        scene.Load();
        Input.SetAxis("Mouse X", -100f);
        Input.SetAxis("Mouse Y", 100f);
        Engine.Run(0.04f);
        Assert.Equal(330f, scene.Player.transform.eulerAngles.y, 2);
        Assert.Equal(50f, scene.Camera.transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void HeadBobsAndTiltsAndHandsSway()
    {
        Walker(scene);
        var joint = scene.Camera.transform;
        scene.Add<PlayerHeadBob>().Set("joint", joint);
        var head = Child<Transform>("Head", scene.Player.transform);
        scene.Add<PlayerHeadTilt>().Set("target", head).Set("sideTiltAmount", 5f);
        var crosshair = Make<RectTransform>();
        var hands = Child<PlayerHandSway>("Hands", joint).Set("crosshair", crosshair).Set("smooth", 10f).Set("swayMultiplier", 2f);
        scene.Load();
        Move(scene, 1f, 0f);
        Input.SetAxis("Mouse X", 1f);
        Engine.Run(1f);
        Assert.Equal(-0.082f, joint.localPosition.x, 3);
        Assert.Equal(355f, head.localEulerAngles.z, 2);
        Assert.Equal(2f, hands.transform.localEulerAngles.y, 1);
        Assert.Equal(20f, crosshair.localPosition.x, 0);
        scene.Inputs.PlayerMovement.Movement.Release();
        Engine.Run(1f);
        Assert.Equal(0f, joint.localPosition.x, 3);
    }

    [Fact]
    public void FootstepsPlayOnlyOnAMappedMaterial()
    {
        var stone = new PhysicsMaterial();
        var tile = Ground(Vector3.up * 0.05f, new Vector3(40f, 0.1f, 40f), stone);
        Walker(scene);
        Jumper(scene);
        Sprinter(scene);
        var source = Footsteps(scene, stone);
        scene.Load();
        Engine.Frame();
        Jump(scene);
        Engine.Run(1.2f);
        Move(scene, 0f, 1f);
        Engine.Run(0.5f);
        Assert.Equal(6, source.PlayCount);
        scene.Inputs.PlayerMovement.Sprinting.Press();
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
