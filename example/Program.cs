// The start: does the engine's part for one small level (Unity is the real host). It builds the
// level as a scene would hold it, loads it, plays scripted input frame by frame and prints what the
// game's own state shows after each step.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Ground boxes and the bridge use this layer, and PlayerJump gets the mask 1 &lt;&lt; 3, which
    /// is 8, so only this layer counts as ground for the feet point.
    /// </summary>
    private const int GroundLayer = 3;
    /// <summary>
    /// The pedestal sits on this layer, and the Interactor gets the mask 1 &lt;&lt; 6, which is 64,
    /// so its ray can reach the pedestal.
    /// </summary>
    private const int InteractionLayer = 6;

    public static void Main()
    {
        // The locale goes into AvailableLocales before any lookup; with no locale selected, the
        // stub's SelectedLocale returns the first available one. The LocalizedString given to the
        // pedestal below then finds this "UI" table and its "pedestal" entry.
        var english = Locale.CreateLocale("en");
        LocalizationSettings.AvailableLocales.Locales.Add(english);
        LocalizationSettings.StringDatabase.GetTable("UI", english).AddEntry("pedestal", "Take the mask");

        // Near ground spans z -5 to 6 and far ground spans z 12 to 22. The gap from z 6 to 12 is
        // covered only by the 2-wide bridge, whose centre z 9 and depth 6 give that span.
        Box("Near ground", new Vector3(0f, -0.5f, 0.5f), new Vector3(20f, 1f, 11f), GroundLayer);
        Box("Far ground", new Vector3(0f, -0.5f, 17f), new Vector3(20f, 1f, 10f), GroundLayer);
        var bridge = Box("Bridge", new Vector3(0f, -0.5f, 9f), new Vector3(2f, 1f, 6f), GroundLayer).gameObject;

        // The collider is 2 high and centred at y 1, so its bottom rests at y 0, the top of the
        // ground boxes (-0.5 + 0.5).
        var player = new GameObject("Player", typeof(Rigidbody), typeof(BoxCollider)) { tag = "Player" };
        player.GetComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
        player.transform.position = new Vector3(0f, 1f, 0f);
        var camera = Part<Camera>("Camera", player.transform, new Vector3(0f, 0.6f, 0f));
        camera.tag = "MainCamera";
        // The feet sit at world y 0.1, just above the ground top at y 0, and serve as PlayerJump's
        // groundPoint.
        var feet = Part<Transform>("Feet", player.transform, new Vector3(0f, -0.9f, 0f));
        var movement = player.AddComponent<PlayerMovement>().Set("movementSpeed", 4f).Set("canMove", true);
        player.AddComponent<PlayerJump>().Set("jumpForce", 5f).Set("groundPoint", feet).Set("groundLayer", 1 << GroundLayer);
        var rotation = player.AddComponent<PlayerRotation>().Set("playerCamera", camera).Set("playerBody", player.transform)
            .Set("playerMovement", movement);
        player.AddComponent<Interactor>().Set("cameraTransform", camera.transform).Set("raycastLength", 3f)
            .Set("interactionLayers", 1 << InteractionLayer);

        var controller = Part<PlayerController>("Player Controller").Set("player", player).Set("activateOnStart", true)
            .Set("playerRotation", rotation).Set("playerCamera", camera);
        var cursorText = Part<TMP_Text>("Cursor Text");
        var cursor = Part<CursorController>("Cursor").Set("defaultScheme", Scheme("dot"))
            .Set("cursorImage", Part<Image>("Cursor Image")).Set("cursorText", cursorText);
        var slots = Part<Transform>("Mask Slots");
        // The slot is not parented under Mask Slots, so that object starts with no children. The
        // childCount that State reports therefore counts only what is added under it while the
        // game runs.
        var slot = new GameObject("Mask Slot", typeof(RectTransform), typeof(MaskSelectionUI)).GetComponent<MaskSelectionUI>();
        slot.Set("root", slot.transform).Set("maskImage", Part<Image>("Mask Image", slot.transform))
            .Set("maskSelection", Part<Image>("Selection", slot.transform));
        var masks = Part<MaskController>("Masks").Set("playerController", controller).Set("maskUI", slot).Set("uiRoot", slots);
        var fade = Part<Animator>("Fade");
        var sceneChanger = Part<SceneChanger>("Scene Changer");
        var transition = Part<TransitionController>("Transition").Set("transitionAnimator", fade)
            .Set("sceneChanger", sceneChanger).Set("fadeImage", fade.gameObject).Set("audioMixer", new AudioMixer());

        var mask = ScriptableObject.CreateInstance<MaskOfHumanity>();
        mask.MaskSprite = new Sprite("mask");
        // The pedestal is centred at x 2.5 and z 3 and is 1 wide, so its near face is at x 2. Once
        // the player reaches z 3 and turns toward +x, that face is 2 units away, within the
        // Interactor's raycastLength of 3.
        var pedestal = Box("Pedestal", new Vector3(2.5f, 1f, 3f), new Vector3(1f, 2f, 1f), InteractionLayer).gameObject;
        var pickUp = pedestal.AddComponent<MaskPickUp>().Set("maskOfHumanity", mask).Set("anim", pedestal.AddComponent<Animator>())
            .Set("maskPickUpSound", pedestal.AddComponent<AudioSource>());
        pedestal.AddComponent<InteractableUnityEvent>().Set("InteractionCursor", Scheme("hand"))
            .Set("InteractionName", new LocalizedString("UI", "pedestal"))
            .Set("interactionEvent", Event(pickUp.PickUp));
        // State prints whether the bridge object is active, which is how the run shows what
        // picking up the mask did to it.
        Part<MaskedObjectActivity>("Bridge Mask").Set("activeOnMask", true).Set("maskOfHumanity", mask).Set("maskedObject", bridge);

        // The exit spans z 15 to 17 on the far ground and sits on layer 0. As a trigger, it lets
        // the player walk into it.
        var exit = Box("Exit", new Vector3(0f, 1f, 16f), new Vector3(4f, 2f, 2f), 0);
        exit.isTrigger = true;
        var caller = exit.gameObject.AddComponent<TransitionCaller>();
        exit.gameObject.AddComponent<ChangeSceneTrigger>().Set("sceneName", "Level 2").Set("transitionCaller", caller);

        Part<GameInstaller>("Game Installer").Set("playerController", controller).Set("cursorController", cursor)
            .Set("maskController", masks).Set("transitionController", transition)
            .Set("autoInjectGameObjects", new[] { player, pedestal, exit.gameObject, transition.gameObject, sceneChanger.gameObject });

        Engine.Load();
        var inputs = controller.PlayerInputs;
        string State() => $"player at {player.transform.position}, cursor '{cursorText.text}', masks held {slots.childCount}, " +
                          $"bridge {(bridge.activeSelf ? "shown" : "hidden")}";
        Console.WriteLine($"loaded: {State()}");

        // At movementSpeed 4 the walk from z 0 to z 3 takes about 0.75 s of frames.
        inputs.PlayerMovement.Movement.Press(new Vector2(0f, 1f));
        RunUntil(() => player.transform.position.z >= 3f);
        inputs.PlayerMovement.Movement.Release();
        Engine.Run(0.2f);
        Console.WriteLine($"walked to the pedestal: {State()}");

        Turn(90f);
        Console.WriteLine($"looked at the pedestal: {State()}");

        // In the stub, Press sends started and performed at once, and Release sends canceled at
        // once. Listeners see all three before this frame runs.
        inputs.PlayerInteraction.Interact.Press();
        inputs.PlayerInteraction.Interact.Release();
        Engine.Frame();
        Console.WriteLine($"interacted: {State()}");

        Turn(-90f);
        // Movement stays pressed from here on. If the player never reaches the exit, RunUntil
        // throws instead of looping forever.
        inputs.PlayerMovement.Movement.Press(new Vector2(0f, 1f));
        RunUntil(() => fade.PendingTriggers.Contains("FadeIn"));
        Console.WriteLine($"crossed the bridge: {State()}, transition begun: {fade.PendingTriggers.Contains("FadeIn")}, " +
                          $"input {(inputs.PlayerMovement.enabled ? "on" : "off")}");

        // ChangeScene is called by hand after 3 s; the print then shows the name of the active
        // scene.
        Engine.Run(3f);
        sceneChanger.ChangeScene();
        Console.WriteLine($"faded out: scene loaded '{SceneManager.GetActiveScene().name}'");
    }

    private static void Turn(float degrees)
    {
        // The axis holds degrees / 10 for 0.1 s; for 90 that is 9. It is then zeroed, and one more
        // frame runs with no turning input.
        Input.SetAxis("Mouse X", degrees / 10f);
        Engine.Run(0.1f);
        Input.SetAxis("Mouse X", 0f);
        Engine.Frame();
    }

    private static void RunUntil(Func<bool> done)
    {
        // The condition is checked before each frame, so a condition that already holds runs no
        // frame. At most 1001 frames (0 to 1000) run before the throw.
        for (var frame = 0; !done(); frame++)
        {
            if (frame > 1000)
                throw new TimeoutException("the level did not reach its next step");
            Engine.Frame();
        }
    }

    /// <summary>
    /// With no parent the object stays at the scene root, and localPosition then equals its world
    /// position. Asking for Transform works because every GameObject has one.
    /// </summary>
    private static T Part<T>(string name, Transform parent = null, Vector3 localPosition = default) where T : Component
    {
        var part = new GameObject(name, typeof(T));
        part.transform.SetParent(parent);
        part.transform.localPosition = localPosition;
        return part.GetComponent<T>();
    }

    /// <summary>
    /// The collider's center is left at zero, so the box is centred on the object's position, and
    /// size is its full extent on each axis.
    /// </summary>
    private static BoxCollider Box(string name, Vector3 center, Vector3 size, int layer)
    {
        var box = Part<BoxCollider>(name, null, center);
        box.size = size;
        box.gameObject.layer = layer;
        return box;
    }

    /// <summary>
    /// Each call creates a new CursorScheme instance, so the "dot" and "hand" schemes are separate
    /// objects.
    /// </summary>
    private static CursorScheme Scheme(string sprite)
    {
        var scheme = ScriptableObject.CreateInstance<CursorScheme>();
        scheme.cursorSprite = new Sprite(sprite);
        return scheme;
    }

    /// <summary>
    /// Wraps a single listener in a UnityEvent for fields that take an event rather than a method.
    /// </summary>
    private static UnityEvent Event(UnityAction call)
    {
        var unityEvent = new UnityEvent();
        unityEvent.AddListener(call);
        return unityEvent;
    }
}
