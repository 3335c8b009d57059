/*
 * Tests portals, the domain picture frame, FollowCurve and SmoothLookAtCamera by moving the player
 * into and out of trigger boxes and stepping time. Pair builds two linked portals: a at (0, 1.5,
 * 5) facing +z, and b at (20, 1.5, 0) turned 90 degrees. Each portal has a 2 by 3 by 2 trigger,
 * screens, a camera, a hinge, an animator and sounds. The asserts read private fields through Read
 * and shader floats on the screens and followers.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameScene;

public class PortalsAndPlacesTests
{
    [Fact]
    public void PlayerInsidePortalShowsScreensAndRendersMirroredView()
    {
        var scene = new GameScene();
        var (a, b) = Pair(scene);
        scene.Load();
        Assert.Contains("Activate", Read<Animator>(a, "doorAnim").PendingTriggers);
        // At z 4 the player's box overlaps a's trigger, which spans z 4 to 6, so both back screens
        // are expected to be fully faded in.
        Place(scene, 0f, 4f, 0.6f);
        Assert.Equal(2f, Fade(a, "screenBack") + Fade(b, "screenBack"));
        Assert.True(Quaternion.Euler(0f, 90f, 0f) == Read<Transform>(a, "doorHinge").localRotation);
        Assert.True(Read<AudioSource>(a, "doorOpenSound").isPlaying);
        var camera = Read<Camera>(b, "portalCam");
        Assert.False(Read<Camera>(a, "portalCam").enabled);
        Assert.True(camera.enabled);
        // The player's camera at (0, 1.6, 4) sits 1 unit on a's -z side. Turned half a turn and
        // carried into b's frame, the view lands 1 unit on b's +x side at (21, 1.6, 0), looking
        // along -x.
        Near(new Vector3(21f, 1.6f, 0f), camera.transform.position);
        Near(Vector3.left, camera.transform.forward);
        Assert.Equal((1920, 1080), (camera.targetTexture.width, camera.targetTexture.height));
        Assert.Equal(0.4635f, Read<Transform>(b, "portalCenter").localScale.z, 3);

        Place(scene, 0f, -3f, 0.6f);
        Assert.Equal(0f, Fade(a, "screenBack") + Fade(b, "screenBack"));
        Assert.Equal(Quaternion.identity, Read<Transform>(a, "doorHinge").localRotation);
        Assert.True(Read<AudioSource>(a, "doorCloseSound").isPlaying);
        Assert.False(camera.enabled);
        Place(scene, 0f, 4f, 0.6f);
        Place(scene, 0f, 7f, 0.6f);
        Assert.Equal(0f, Fade(b, "screenBack"));
    }

    [Fact]
    public void TravellerCrossingPortalArrivesMirroredAtLinkedPortalOnlyOnSideChange()
    {
        var scene = new GameScene();
        var (a, _) = Pair(scene);
        Trigger(a.transform, a.gameObject.AddComponent<PortalTransporter>());
        scene.Add<PortalTraveller>();
        scene.Load();
        foreach (var z in new[] { 4.9f, 4.6f })
        {
            Place(scene, 0f, z, 0.02f);
            Assert.Equal(z, scene.Player.transform.position.z, 3);
        }
        // Positions 4.9 and 4.6 stay on the same side of a at z 5, so nothing moves. At 5.1, the
        // 0.1 past a maps through the half turn and b's 90 degree yaw to (19.9, 1, 0), and the yaw
        // of 0 + 180 + 90 gives 270.
        Place(scene, 0f, 5.1f, 0.02f);
        Near(new Vector3(19.9f, 1f, 0f), scene.Player.transform.position);
        Assert.Equal(270f, scene.Player.transform.eulerAngles.y, 1);
        var crate = new GameObject("Crate", typeof(Rigidbody), typeof(BoxCollider), typeof(PortalTraveller));
        crate.transform.position = new Vector3(0f, 1.5f, 4.6f);
        Engine.Frame();
        // Destroying a traveller that was inside the trigger must let the following run finish
        // without an exception.
        Object.Destroy(crate);
        Engine.Run(0.04f);
    }

    [Fact]
    public void PortalIgnoresOtherBodiesWhileInactiveOrAlwaysRenderingAndRendersOnlyInView()
    {
        var scene = new GameScene();
        var (a, b) = Pair(scene);
        a.Set("active", false);
        b.Set("alwaysRendering", true);
        scene.Load();
        // At x 19 the player is inside b's trigger, and with alwaysRendering set b shows its front
        // screen. The inactive a neither fades nor queues Activate.
        Place(scene, 19f, 0f, 0.6f);
        Assert.Equal((1f, 0f), (Fade(b, "screenFront"), Fade(b, "screenBack")));
        Place(scene, 0f, 4f, 0.6f);
        Assert.Equal(0f, Fade(a, "screenBack"));
        Assert.Empty(Read<Animator>(a, "doorAnim").PendingTriggers);

        Place(scene, 0f, -3f, 0.02f);
        a.Activate();
        // A plain body without PortalTraveller inside the now active a's trigger is expected to
        // leave both of a's screens at 0.
        new GameObject("Crate", typeof(Rigidbody), typeof(BoxCollider)).transform.position = new Vector3(0.5f, 1.5f, 5.5f);
        Engine.Run(0.6f);
        Assert.Equal(0f, Fade(a, "screenBack") + Fade(a, "screenFront"));
        Place(scene, 0f, 4f, 0.6f);
        var camera = Read<Camera>(b, "portalCam");
        Assert.True(camera.enabled && Fade(a, "screenBack") == 1f);
        // Facing away from a is expected to stop b's camera rendering.
        scene.Player.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Engine.Frame();
        Assert.False(camera.enabled);
    }

    [Fact]
    public void DomainPictureFrameShowsStencilWhilePlayerIsInside()
    {
        var scene = new GameScene();
        var stencil = new GameObject("Stencil");
        // With no parent and no handler, the trigger sits at the origin around the player, and the
        // frame component is added to it directly. The stencil is expected to turn on only after
        // the first frame.
        Trigger(null, null).gameObject.AddComponent<DomainPictureFrame>().Set("stencil", stencil);
        scene.Load();
        Assert.False(stencil.activeSelf);
        Engine.Frame();
        Assert.True(stencil.activeSelf);
        Place(scene, 0f, 5f, 0.02f);
        Assert.False(stencil.activeSelf);
    }

    [Fact]
    public void FollowCurveShowsOneGeneratedFollowerAfterAnotherWhilePlayerIsInside()
    {
        var scene = new GameScene();
        var curve = Curve().Set("curveY", AnimationCurve.Linear(0f, 0f, 1f, 1f));
        curve.Generate();
        var followers = Read<List<InvisibleObject>>(curve, "followers");
        Near(new Vector3(1f, 1f / 3f, 10f), followers[1].transform.position);
        Near(new Vector3(6f, 1f, 0f).normalized, followers[0].transform.forward);
        scene.Load();
        // Inside the trigger, one follower at a time is expected at full intensity, moving from
        // index 1 to index 2 after 0.5 s. At z 0 the player is outside, and every follower goes to
        // 0.
        Place(scene, 0f, 10f, 0.7f);
        Assert.Equal(new[] { 0f, 1f, 0f }, followers.ConvertAll(Intensity));
        Engine.Run(0.5f);
        Assert.Equal(new[] { 0f, 0f, 1f }, followers.ConvertAll(Intensity));
        Place(scene, 0f, 0f, 1f);
        Assert.Equal(new[] { 0f, 0f, 0f }, followers.ConvertAll(Intensity));
    }

    [Fact]
    public void FollowCurveGenerateReplacesAndClearRemovesEveryFollower()
    {
        new GameScene();
        var curve = Curve();
        var followers = Read<List<InvisibleObject>>(curve, "followers");
        curve.Generate();
        var first = followers.ToArray();
        curve.Generate();
        Assert.Equal(3, followers.Count);
        // A destroyed Unity object compares as false, so this checks that the second Generate
        // destroyed the first three followers.
        Assert.All(first, follower => Assert.False(follower));
        curve.Clear();
        Assert.Empty(followers);
        // The three children left are the trigger, Point1 and Point2 that Curve created.
        Assert.Equal(3, curve.transform.childCount);
    }

    [Fact]
    public void SmoothLookAtCameraTurnsTowardMainCameraAboutVerticalAxis()
    {
        new GameScene();
        var billboard = Make<SmoothLookAtCamera>();
        billboard.transform.position = new Vector3(5f, 0f, 5f);
        Engine.Load();
        Engine.Run(10f);
        // From (5, 0, 5), the main camera at (0, 1.6, 0) lies toward x -5, z -5. Turning only
        // about the vertical axis gives a yaw of atan2(-5, -5) = 225 degrees.
        Near(new Vector3(0f, 225f, 0f), billboard.transform.eulerAngles);
    }

    private static (Portal, Portal) Pair(GameScene scene)
    {
        var a = Portal(scene, new Vector3(0f, 1.5f, 5f), 0f);
        var b = Portal(scene, new Vector3(20f, 1.5f, 0f), 90f);
        return (a.Set("linkedPortal", b), b.Set("linkedPortal", a));
    }

    private static Portal Portal(GameScene scene, Vector3 position, float yaw)
    {
        var portal = Make<Portal>();
        var owner = scene.Inject(portal.gameObject);
        portal.transform.SetPositionAndRotation(position, Quaternion.Euler(0f, yaw, 0f));
        Trigger(portal.transform, portal);
        var center = Child<Transform>("Center", portal.transform);
        var camera = Child<Camera>("PortalCamera", portal.transform);
        camera.targetTexture = new RenderTexture(256, 256);
        var open = Child<Transform>("Open", portal.transform);
        open.localRotation = Quaternion.Euler(0f, 90f, 0f);
        // The Open child is rotated 90 degrees and passed as doorHingeRotated, and the first test
        // expects the hinge to reach that rotation when the player enters.
        return portal.Set("portalCam", camera).Set("portalCenter", center).Set("doorHingeRotated", open)
            .Set("screenBack", Child<MeshRenderer>("Back", center)).Set("screenFront", Child<MeshRenderer>("Front", center))
            .Set("doorHinge", Child<Transform>("Hinge", portal.transform)).Set("doorAnim", owner.AddComponent<Animator>())
            .Set("doorOpenSound", owner.AddComponent<AudioSource>()).Set("doorCloseSound", owner.AddComponent<AudioSource>());
    }

    private static FollowCurve Curve()
    {
        var curve = Make<FollowCurve>();
        curve.transform.position = new Vector3(0f, 0f, 10f);
        Trigger(curve.transform, curve);
        var follower = Make<InvisibleObject>().Set("fadeTime", 0.1f);
        follower.Set("gfx", follower.gameObject.AddComponent<MeshRenderer>());
        return curve.Set("point1", Child<Transform>("Point1", curve.transform, Vector3.left * 3f)).Set("amountOfObjects", 3)
            .Set("point2", Child<Transform>("Point2", curve.transform, Vector3.right * 3f)).Set("follower", follower);
    }

    /// <summary>
    /// A null parent leaves the trigger at the root, and a null handler skips SeparatedTrigger so
    /// the caller can add its own component.
    /// </summary>
    private static BoxCollider Trigger(Transform parent, MonoBehaviour handler)
    {
        var trigger = Child<BoxCollider>("Trigger", parent);
        trigger.isTrigger = true;
        trigger.size = new Vector3(2f, 3f, 2f);
        if (handler != null)
            trigger.gameObject.AddComponent<SeparatedTrigger>().Set("handler", handler);
        return trigger;
    }

    private static void Place(GameScene scene, float x, float z, float seconds)
    {
        // Setting y to 1 keeps the player standing on the ground, since the position is set
        // directly before the engine runs.
        scene.Player.transform.position = new Vector3(x, 1f, z);
        Engine.Run(seconds);
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f);
    }

    private static float Fade(Portal portal, string screen)
    {
        return Read<MeshRenderer>(portal, screen).material.GetFloat(Shader.PropertyToID("_PortalFade"));
    }

    private static float Intensity(InvisibleObject follower)
    {
        return Read<Renderer>(follower, "gfx").material.GetFloat(Shader.PropertyToID("_Intensity"));
    }
}
