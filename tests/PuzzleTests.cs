/*
 * Exercises the puzzle components (candle altar, logic gate, astronomical map, theatre, bridge
 * statue and lever) that open a shared portal. Each test builds its parts with Part, which fills
 * private engine-component fields from the part's own game object and then overrides named fields
 * in pairs. Some tests go through Interact, which presses the interact input at a target whose
 * event runs the puzzle action. Others load the scene and call the actions directly, with
 * Engine.Run advancing time for tweens. Assertions read pending Animator triggers, particle and
 * audio playback, material intensity and dialogue variables.
 */
using System.Linq;
using System.Reflection;
using Lifty.DialogueSystem;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using static GameScene;

public class PuzzleTests
{
    private readonly GameScene _scene = new();
    /// <summary>
    /// The portal starts with its "active" field false and is injected into the scene by the
    /// constructor, so every puzzle can point its "portal" field at it.
    /// </summary>
    private readonly Portal _portal = Part<Portal>("active", false);
    /// <summary>
    /// Read by tests that check the dialogue variables a solved puzzle sets.
    /// </summary>
    private readonly DialogueGraphController _dialogue = Make<DialogueGraphController>();

    public PuzzleTests() => _scene.Inject(_portal.gameObject);

    [Fact]
    public void LightingTheCandleCompletesTheAltar()
    {
        var altar = Part<CandleAltar>("amountRequired", 2, "portal", _portal);
        var candle = Candle(altar, 2);
        Interact(_scene, candle.Toggle);
        Assert.True(Playing(candle) && Playing(altar) && Activated(_portal));
        Assert.Equal(true, _dialogue.GetVariableValue("%PF_CANDLE_SOLVED%"));
    }

    [Fact]
    public void AltarNeedsTheExactTotalOfLitCandles()
    {
        // Needs exactly 3: lighting both candles gives 2 + 3 = 5, which must not count, and
        // putting out the small one leaves 3.
        var altar = Part<CandleAltar>("amountRequired", 3, "portal", _portal);
        var (small, large) = (Candle(altar, 2), Candle(altar, 3));
        _scene.Load();
        small.Toggle();
        large.Toggle();
        Assert.False(Activated(_portal));
        small.Toggle();
        Assert.True(Activated(_portal));
    }

    [Fact]
    public void TurningOnTheLastSphereCompletesTheGate()
    {
        var gate = Part<LogicGate>("portal", _portal);
        var (first, last) = (Sphere(gate, true), Sphere(gate, false));
        // The combined delegate runs in order, so the last sphere is on before the gate re-checks
        // its spheres.
        Interact(_scene, (UnityAction)last.Toggle + gate.UpdateState);
        Assert.True(Activated(_portal) && gate.GetComponent<AudioSource>().isPlaying && first.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void GateNeedsAllSpheresOnThenFrozenOnesIgnoreToggles()
    {
        var gate = Part<LogicGate>("portal", _portal);
        var (first, last) = (Sphere(gate, true), Sphere(gate, false));
        _scene.Load();
        // Only the default-on sphere is lit here, so the check must not activate the portal.
        gate.UpdateState();
        Assert.False(Activated(_portal));
        last.Toggle();
        gate.UpdateState();
        // Toggling after completion must leave the first sphere on and unscaled once the second of
        // time has run.
        first.Toggle();
        Engine.Run(1f);
        Assert.True(Activated(_portal) && first.Active && first.transform.localScale == Vector3.one);
    }

    [Fact]
    public void TurningTheRingIntoPlaceActivatesTheMap()
    {
        var map = Part<AstronomicalMap>("requiredAmount", 1, "portal", _portal);
        var ring = Ring(map);
        Interact(_scene, ring.Rotate);
        Assert.True(ring.transform.localRotation == Quaternion.Euler(0f, 90f, 0f) && ring.GetComponent<AudioSource>().isPlaying
            && Playing(map) && Activated(map) && Activated(_portal));
    }

    [Fact]
    public void RingIgnoresRotateMidTweenAndOnceTheMapIsActive()
    {
        // Two rings of one rotation each are needed, so the map completes only after both have
        // turned.
        var map = Part<AstronomicalMap>("requiredAmount", 2, "portal", _portal);
        var (first, second) = (Ring(map), Ring(map));
        _scene.Load();
        first.Rotate();
        // Issued mid-tween, this second turn is dropped, so the first ring ends at 90 degrees
        // rather than 180.
        first.Rotate();
        Engine.Run(1f);
        second.Rotate();
        // The map is already active here, so this turn is ignored as well.
        first.Rotate();
        Engine.Run(1f);
        Assert.True(Activated(_portal) && first.transform.localRotation == Quaternion.Euler(0f, 90f, 0f));
    }

    [Fact]
    public void ButtonsPressedInTurnActivateTheTheatre()
    {
        var theatre = Part<Theatre>("portal", _portal);
        var actors = Actors(theatre);
        Interact(_scene, actors[0].Add);
        foreach (var actor in actors.Skip(1))
            actor.Add();
        // Three seconds lets the theatre's activation sequence finish before its audio and
        // material intensity are checked.
        Engine.Run(3f);
        Assert.True(Activated(_portal) && theatre.GetComponent<AudioSource>().isPlaying
            && theatre.GetComponent<Renderer>().sharedMaterial.GetFloat(Shader.PropertyToID("_Intensity")) == 1f);
        Assert.Equal(true, _dialogue.GetVariableValue("%DM_THEATRE_ACTIVATED%"));
    }

    [Fact]
    public void WrongTheatreOrderRaisesEveryButtonForAnotherTry()
    {
        var theatre = Part<Theatre>("portal", _portal);
        var actors = Actors(theatre);
        _scene.Load();
        // Indices 1, 0, 2, 3 press turns 2, 1, 3, 4. The wrong order plays the audio once and
        // returns every button to its zero local position.
        foreach (var index in new[] { 1, 0, 2, 3 })
            actors[index].Add();
        Engine.Run(1f);
        Assert.True(theatre.GetComponent<AudioSource>().PlayCount == 1 && actors.All(actor => actor.transform.localPosition == Vector3.zero));
        foreach (var actor in actors)
            actor.Add();
        Engine.Run(1f);
        Assert.True(Activated(_portal));
    }

    [Fact]
    public void StatueTogglesTheBridgesCollidersAndFade()
    {
        var statue = Statue(out var bridges);
        Interact(_scene, statue.Activate);
        // Bridge 0 starts active and bridge 1 inactive, so one activation disables the first
        // collider at intensity 0 and enables the second at intensity 1.
        Assert.True(Playing(statue) && Shown(bridges[0]) == (false, 0f) && Shown(bridges[1]) == (true, 1f));
    }

    [Fact]
    public void StatueActivatedTwiceMidTurnTogglesTheBridgesOnce()
    {
        var statue = Statue(out var bridges);
        _scene.Load();
        statue.Activate();
        // The repeat arrives while the statue is still turning and is dropped; had it counted,
        // bridge 1 would be flipped back to hidden.
        statue.Activate();
        Engine.Run(1f);
        Assert.Equal((true, 1f), Shown(bridges[1]));
    }

    [Fact]
    public void LeverSwingsDownThenUp()
    {
        var down = Make<Transform>("Down");
        // A 60-degree tilt on X makes the down pose distinct from the identity "Up" pose.
        down.localRotation = Quaternion.Euler(60f, 0f, 0f);
        var lever = Part<LeverAnimation>("leverUp", Make<Transform>("Up"), "leverDown", down);
        Interact(_scene, lever.Toggle);
        Assert.Equal(down.localRotation, lever.transform.localRotation);
        lever.Toggle();
        Engine.Run(1f);
        // Each swing plays the lever's audio once, so two toggles give a count of 2.
        Assert.True(lever.transform.localRotation == Quaternion.identity && lever.GetComponent<AudioSource>().PlayCount == 2);
    }

    /// <summary>
    /// Concrete Component-derived private fields from the assembly that defines Component are
    /// filled with the part's existing component or a newly added one. The pairs (name, value,
    /// name, value, ...) then overwrite fields, so an explicit pair wins over the auto-fill. An odd
    /// count throws when the last name has no value.
    /// </summary>
    private static T Part<T>(params object[] fields) where T : Component
    {
        var part = Make<T>();
        foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            if (field.FieldType.IsSubclassOf(typeof(Component)) && field.FieldType.Assembly == typeof(Component).Assembly && !field.FieldType.IsAbstract)
                part.Set(field.Name, part.gameObject.GetComponent(field.FieldType) ?? part.gameObject.AddComponent(field.FieldType));
        for (var i = 0; i < fields.Length; i += 2)
            part.Set((string)fields[i], fields[i + 1]);
        return part;
    }

    private static void Interact(GameScene scene, UnityAction call)
    {
        // The interaction mask 1 << 6 (64) selects layer 6, the layer the target's collider is
        // given below.
        scene.Add<Interactor>().Set("cameraTransform", scene.Camera.transform).Set("raycastLength", 3f).Set("interactionLayers", 1 << 6);
        scene.With(Part<CursorController>("defaultScheme", Asset<CursorScheme>()), "cursorController");
        // At (0, 1.6, 2) the target lies within the 3-unit raycast length set above.
        var target = Child<InteractableUnityEvent>("Target", null, new Vector3(0f, 1.6f, 2f));
        target.gameObject.AddComponent<BoxCollider>().gameObject.layer = 6;
        Read<UnityEvent>(target, "interactionEvent").AddListener(call);
        scene.Load();
        Engine.Frame();
        scene.Inputs.PlayerInteraction.Interact.Press();
        // One second of running lets any tween started by the interaction finish before
        // assertions.
        Engine.Run(1f);
    }

    /// <summary>
    /// Activation is detected only through a pending "Activate" trigger on the part's Animator.
    /// </summary>
    private static bool Activated(Component part) => part.GetComponent<Animator>().PendingTriggers.Contains("Activate");

    /// <summary>
    /// True only when both the particles and the audio of the part are playing.
    /// </summary>
    private static bool Playing(Component part) => part.GetComponent<ParticleSystem>().isPlaying && part.GetComponent<AudioSource>().isPlaying;

    /// <summary>
    /// Pairs the bridge collider's enabled flag with the "_Intensity" of its invisible object's
    /// material.
    /// </summary>
    private static (bool, float) Shown(InvisibleBridge bridge) => (Read<Collider>(bridge, "col").enabled,
        Read<InvisibleObject>(bridge, "invisibleObject").GetComponent<Renderer>().material.GetFloat(Shader.PropertyToID("_Intensity")));

    private static Candle Candle(CandleAltar altar, int amount)
    {
        var candle = Part<Candle>("amountGiven", amount, "altar", altar);
        // The particle system sits on the candle itself, so Playing(candle) sees the flame that
        // Toggle lights.
        return candle.Set("fireParticles", new[] { candle.gameObject.AddComponent<ParticleSystem>() });
    }

    private static LogicGateSphere Sphere(LogicGate gate, bool activeByDefault) => Part<LogicGateSphere>("logicGate", gate, "activeByDefault", activeByDefault, "statue", Part<InvisibleObject>());

    private static AstronomicalController Ring(AstronomicalMap map) => Part<AstronomicalController>("rotationsRequired", 1, "map", map, "gear", Make<Transform>("Gear"));

    /// <summary>
    /// Turns run 1 to 4 in array order, so index 0 is turn 1. Each down position is a child one
    /// unit below its button.
    /// </summary>
    private static TheatreActor[] Actors(Theatre theatre) => Enumerable.Range(1, 4).Select(turn => Part<TheatreActor>("actorTurn", turn, "theatre", theatre,
        "buttonUpPos", Make<Transform>("Up"), "buttonDownPos", Child<Transform>("Down", null, Vector3.down))).ToArray();

    private static CroakStatue Statue(out InvisibleBridge[] bridges)
    {
        bridges = new[] { true, false }.Select(active => Part<InvisibleBridge>("active", active, "invisibleObject", Part<InvisibleObject>(),
            "col", Ground(Vector3.forward * 5f, Vector3.one))).ToArray();
        return Part<CroakStatue>("bridgeManager", Part<BridgeManager>("bridges", bridges));
    }
}
