/*
 * Checks that loading a GameInstaller hands each registered controller to the components on
 * injected objects. Also checks that activateOnStart sets the starting state of the input maps and
 * the cursor.
 */
using UnityEngine;
using Xunit;

public class GameStartTests
{
    [Fact]
    public void GameInstallerInjectsControllersAndPlayerInputFollowsActivateOnStart()
    {
        var scene = new GameScene();
        var masks = GameScene.Make<MaskController>().Set("playerController", scene.Controller);
        var transition = GameScene.Make<TransitionController>().Set("fadeImage", new GameObject("Fade"))
            .Set("audioMixer", new UnityEngine.Audio.AudioMixer());
        scene.With(masks, "maskController").With(transition, "transitionController");
        // One injected object carries three components that each expect a different controller, so
        // a single Load covers all three injections.
        var caller = scene.Inject(new GameObject("Exit", typeof(TransitionCaller), typeof(SceneChanger), typeof(MaskPickUp)));
        scene.Load();

        // Read reaches these private fields by name, so renaming the fields breaks these
        // assertions.
        Assert.Same(transition, GameScene.Read<TransitionController>(caller.GetComponent<TransitionCaller>(), "_transitionController"));
        Assert.Same(scene.Controller, GameScene.Read<PlayerController>(caller.GetComponent<SceneChanger>(), "_playerController"));
        Assert.Same(masks, GameScene.Read<MaskController>(caller.GetComponent<MaskPickUp>(), "_maskController"));
        Assert.True(scene.Inputs.PlayerMovement.enabled && scene.Inputs.PlayerInteraction.enabled && scene.Inputs.PlayerUI.enabled);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);

        scene.Controller.DisableInputFull();
        Assert.False(scene.Inputs.PlayerUI.enabled || scene.Inputs.PlayerMovement.enabled);
    }

    [Fact]
    public void PlayerInputStartsDisabledWithFreeCursorWithoutActivateOnStart()
    {
        // With activateOnStart false, only the UI map is expected to be on, and the cursor stays
        // unlocked and visible.
        var scene = new GameScene(activateOnStart: false).Load();

        Assert.False(scene.Inputs.PlayerMovement.enabled || scene.Inputs.PlayerInteraction.enabled);
        Assert.True(scene.Inputs.PlayerUI.enabled);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void AControllerLeftUnsetCannotBeInjected()
    {
        var scene = new GameScene();
        // No transition controller is registered here, so loading an object whose TransitionCaller
        // needs one is expected to throw.
        scene.Inject(new GameObject("Exit", typeof(TransitionCaller)));

        Assert.ThrowsAny<System.Exception>(() => scene.Load());
    }
}
