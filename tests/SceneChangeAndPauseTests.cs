/*
 * Covers scene transitions and the pause menu. The constructor wires a TransitionController to an
 * animator, SceneChanger, fade object and audio mixer, places a trigger at Exit that sends
 * "Level2" through the TransitionCaller, sets up pause input with its canvas, and loads the scene.
 * Tests move the player or press inputs, then check animator triggers, mixer values, the active
 * scene name and time scale.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneChangeAndPauseTests
{
    /// <summary>
    /// Shared by the exit trigger and the player move that enters it.
    /// </summary>
    private static readonly Vector3 Exit = new Vector3(0f, 1f, 5f);
    private readonly GameScene _scene = new GameScene();
    private readonly Animator _animator = GameScene.Make<Animator>();
    private readonly TransitionController _transition = GameScene.Make<TransitionController>();
    private readonly AudioMixer _mixer = new AudioMixer();
    private readonly PauseInput _pause = GameScene.Make<PauseInput>();
    private readonly GameObject _canvas = new GameObject("PauseCanvas");
    private readonly SceneChanger _changer;
    private readonly TransitionCaller _caller;

    public SceneChangeAndPauseTests()
    {
        _changer = _transition.gameObject.AddComponent<SceneChanger>();
        _caller = _transition.gameObject.AddComponent<TransitionCaller>();
        _transition.Set("transitionAnimator", _animator).Set("sceneChanger", _changer).Set("fadeImage", new GameObject("Fade")).Set("audioMixer", _mixer);
        var exit = GameScene.Make<ChangeSceneTrigger>("Exit").Set("sceneName", "Level2").Set("transitionCaller", _caller);
        exit.transform.position = Exit;
        exit.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        _scene.With(_transition, "transitionController").Inject(_transition.gameObject);
        _scene.Inject(_pause.Set("pauseCanvas", _canvas).gameObject);
        _scene.Load();
    }

    [Fact]
    public void PlayerEnteringTheExitFadesOutAndTheFadeEventLoadsTheScene()
    {
        // After 3.1 seconds the opening fade has finished: muffle 7000 and volume 0.
        Engine.Run(3.1f);
        Assert.Equal((7000f, 0f), MuffleAndVolume());
        _scene.Player.transform.position = Exit;
        Engine.Frame();
        // Entering the exit queues "FadeIn" and turns off UI input, so pausing cannot interrupt
        // the transition.
        Assert.True(_animator.PendingTriggers.Contains("FadeIn") && !_scene.Inputs.PlayerUI.enabled);
        Engine.Run(3.1f);
        // Once the fade-out completes, muffle is 0 and volume is -50.
        Assert.Equal((0f, -50f), MuffleAndVolume());
        _changer.ChangeScene();
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ANonPlayerIsIgnoredAndARegularFadeHoldsTheLoad()
    {
        // A rigidbody crate at the exit queues no trigger, so only the player starts a transition.
        new GameObject("Crate", typeof(Rigidbody), typeof(BoxCollider)).transform.position = Exit;
        Engine.Frame();
        Assert.Empty(_animator.PendingTriggers);

        _pause.OpenPauseMenu();
        _transition.RegularFadeIn();
        // With the menu open and a regular fade in, ChangeScene leaves "Main" active.
        _changer.ChangeScene();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        _transition.RegularFadeOut();
        _caller.TransitionScene("Menu");
        // TransitionScene sets time scale back to 1 from the pause menu's 0.
        Assert.Equal(1f, Time.timeScale);
        _changer.ChangeSceneAsync();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseInputOpensAndClosesTheMenu()
    {
        _scene.Inputs.PlayerUI.Pause.Press();
        Assert.True(_canvas.activeSelf && Time.timeScale == 0f && !_scene.Inputs.PlayerMovement.enabled);
        // Releasing between presses makes the second press a fresh one that closes the menu.
        _scene.Inputs.PlayerUI.Pause.Release();
        _scene.Inputs.PlayerUI.Pause.Press();
        Assert.True(!_canvas.activeSelf && Time.timeScale == 1f && _scene.Inputs.PlayerMovement.enabled);
    }

    private (float, float) MuffleAndVolume()
    {
        _mixer.GetFloat("MasterMuffle", out var muffle);
        _mixer.GetFloat("MasterVolume", out var volume);
        return (muffle, volume);
    }
}
