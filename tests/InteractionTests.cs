/*
 * Tests how the player's Interactor drives the cursor sprite, the interaction name and the
 * interaction event, and how picked-up masks fill and cycle the mask UI. Build wires up a cursor
 * controller, an Interactor on the player, two locales with a localized door name, a door on layer
 * 6 and a mask controller. It returns the pieces the asserts read. Each test adjusts these before
 * Load and then steps the engine by frames or by time.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Localization;
using UnityEngine.UI;
using Xunit;
using static GameScene;
using static UnityEngine.Localization.Settings.LocalizationSettings;

public class InteractionTests
{
    [Fact]
    public void OnlyAnActiveInteractableInViewShowsItsCursorAndNameAndFiresItsEventOnce()
    {
        var (scene, door, image, text, _) = Build();
        var calls = 0;
        // The door is one-time-only and a counter listens on its event, so the later double tap
        // must raise the count to 1 and no higher.
        Read<UnityEngine.Events.UnityEvent>(door.Set("oneTimeOnly", true), "interactionEvent").AddListener(() => calls++);
        door.SetActiveState(false);
        scene.Load();
        Engine.Frame();
        Tap(scene);
        Assert.Equal(("dot", 0), (image.sprite.name, calls));

        door.SetActiveState(true);
        Engine.Frame();
        Tap(scene);
        Tap(scene);
        Assert.Equal(("hand", "Open", 1), (image.sprite.name, text.text, calls));

        door.SetActiveState(false);
        Engine.Frame();
        Assert.Equal(("dot", ""), (image.sprite.name, text.text));
        door.SetActiveState(true);
        Engine.Frame();
        Assert.Equal(("hand", "Open"), (image.sprite.name, text.text));
    }

    [Fact]
    public void AnAnimatedCursorLoopsOrStopsOnItsLastFrameAndLookingAwayStopsIt()
    {
        var (scene, door, image, text, _) = Build();
        var cursor = door.InteractionCursor;
        cursor.animated = cursor.looping = true;
        cursor.animationStepTime = 0.1f;
        // With a 0.1 s step and two frames, the trace runs a at start, then b, then a again while
        // looping. Looking away adds dot with empty text. With looping off, the cursor stops on
        // its last frame, b, giving abadotb.
        cursor.cursorAnimation.AddRange(new[] { new Sprite("a"), new Sprite("b") });
        scene.Load();
        Engine.Frame();
        var shown = image.sprite.name;
        for (var i = 0; i < 2; i++, shown += image.sprite.name)
            Engine.Run(0.1f);
        Look(180f);
        Engine.Run(0.2f);
        cursor.looping = false;
        shown += image.sprite.name + text.text;
        Look(0f);
        Engine.Run(0.2f);
        Assert.Equal("abadotb", shown + image.sprite.name);
    }

    [Fact]
    public void LanguageButtonSelectsTheNextLocaleWrappingAndTheCursorNameFollows()
    {
        var (scene, _, _, text, _) = Build();
        var button = Make<LanguageButton>();
        scene.Load();
        // Only two locales are added, so a second Next wraps from fr back to en.
        button.Next();
        Engine.Frame();
        Assert.Equal(("fr", "Ouvrir"), (SelectedLocale.Identifier, text.text));

        button.Next();
        Assert.Equal("en", SelectedLocale.Identifier);
    }

    [Fact]
    public void PickedUpMasksGetSlotsOnceAndCycleWithWrapShowingOnlyTheWornMasksObjects()
    {
        var (scene, door, _, _, ui) = Build();
        var pickUps = new[] { PickUp(scene, "fox"), PickUp(scene, "owl"), PickUp(scene, "elk") };
        var fox = Read<MaskOfHumanity>(pickUps[0], "maskOfHumanity");
        var bridge = new GameObject();
        door.gameObject.AddComponent<MaskedObject>().Set("gfxList", new[] { door.gameObject.AddComponent<MeshRenderer>() }).Set("maskOfHumanity", fox).Set("interaction", door);
        // Both masked components are tied to the fox mask, so the door's visibility, door.Active
        // and the bridge all follow whether fox is worn.
        door.gameObject.AddComponent<MaskedObjectActivity>().Set("activeOnMask", true).Set("maskOfHumanity", fox).Set("maskedObject", bridge);
        scene.Load();
        var state = (int slot) => (door.GetComponent<MeshRenderer>().material.GetFloat("_Visibility"), door.Active, bridge.activeSelf,
            ((RectTransform)ui.GetChild(slot)).anchoredPosition.y, ui.GetChild(slot).GetComponent<Image>().color);
        pickUps[0].PickUp();
        Engine.Run(1f);
        Assert.Equal((1f, true, true, 15f, Color.yellow), state(0));
        Assert.Equal(("fox", true), (ui.GetChild(0).GetComponent<Image>().sprite.name, pickUps[0].GetComponent<Animator>().PendingTriggers.Contains("PickUp")));

        // Picking fox again along with owl and elk still leaves three slots and a single pick-up
        // sound for fox. Elk, picked last into slot 2, is expected to be selected.
        foreach (var pickUp in pickUps)
            pickUp.PickUp();
        Engine.Run(1f);
        Assert.Equal((0f, false, false, 0f, Color.gray), state(0));
        Assert.Equal((15f, 3, 1), (((RectTransform)ui.GetChild(2)).anchoredPosition.y, ui.childCount, pickUps[0].GetComponent<AudioSource>().PlayCount));

        var input = scene.Inputs.PlayerInteraction;
        // From slot 2, NextMask wraps to slot 0 (fox) and activates the door. Two PreviousMask
        // taps then go from 0 to 2 to 1 (owl), which hides fox's objects.
        Tap(scene, input.NextMask);
        Assert.True(door.Active);
        Tap(scene, input.PreviousMask);
        Tap(scene, input.PreviousMask);
        Engine.Run(1f);
        Assert.Equal((0f, false, false, 15f, Color.yellow), state(1));
    }

    private static void Tap(GameScene scene, InputAction action = null)
    {
        // Defaults to the Interact action, and sends a press and a release back to back.
        action ??= scene.Inputs.PlayerInteraction.Interact;
        action.Press();
        action.Release();
    }

    private static void Look(float yaw)
    {
        // Turning the camera 180 degrees points its view along -z, away from the door.
        Camera.main.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
        Engine.Frame();
    }

    private static (GameScene, InteractableUnityEvent, Image, TMP_Text, Transform) Build()
    {
        var scene = new GameScene();
        var image = Make<Image>();
        var text = image.gameObject.AddComponent<TMP_Text>();
        scene.With(Make<CursorController>().Set("defaultScheme", Asset<CursorScheme>(s => s.cursorSprite = new Sprite("dot")))
            .Set("cursorImage", image).Set("cursorText", text), "cursorController");
        // The camera is at world (0, 1.6, 0) and the door's unit box at (0, 1.6, 2). The door's
        // near face is therefore 1.5 ahead, inside the raycast length of 3, and its layer 6
        // matches the mask 1 << 6.
        scene.Add<Interactor>().Set("cameraTransform", scene.Camera.transform).Set("raycastLength", 3f).Set("interactionLayers", 1 << 6);
        foreach (var (code, name) in new[] { ("en", "Open"), ("fr", "Ouvrir") })
        {
            var locale = Locale.CreateLocale(code);
            AvailableLocales.Locales.Add(locale);
            StringDatabase.GetTable("UI", locale).AddEntry("door", name);
        }
        var door = Make<BoxCollider>();
        door.gameObject.layer = 6;
        door.transform.position = new Vector3(0f, 1.6f, 2f);
        var slot = new GameObject("Slot", typeof(RectTransform)).AddComponent<Image>();
        var ui = new GameObject("UI", typeof(RectTransform)).transform;
        // The slot image serves as the template for mask slots under uiRoot, shown yellow when
        // selected and gray otherwise.
        scene.With(Make<MaskController>().Set("playerController", scene.Controller).Set("uiRoot", ui).Set("maskUI", slot.gameObject.AddComponent<MaskSelectionUI>()
            .Set("maskImage", slot).Set("maskSelection", slot).Set("root", slot.transform).Set("selectedColor", Color.yellow).Set("deSelectedColor", Color.gray)), "maskController");
        return (scene, door.gameObject.AddComponent<InteractableUnityEvent>().Set("InteractionName", new LocalizedString("UI", "door"))
            .Set("InteractionCursor", Asset<CursorScheme>(s => s.cursorSprite = new Sprite("hand"))), image, text, ui);
    }

    private static MaskPickUp PickUp(GameScene scene, string sprite)
    {
        // The holder is injected so that the installer gives its MaskPickUp the mask controller.
        var holder = scene.Inject(new GameObject(sprite));
        return holder.AddComponent<MaskPickUp>().Set("anim", holder.AddComponent<Animator>()).Set("maskPickUpSound", holder.AddComponent<AudioSource>())
            .Set("maskOfHumanity", Asset<MaskOfHumanity>(mask => mask.MaskSprite = new Sprite(sprite)));
    }
}
