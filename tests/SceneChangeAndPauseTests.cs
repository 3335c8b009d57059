using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneChangeAndPauseTests
{
    private static readonly Vector3 Exit = new Vector3(0f, 1f, 5f);
    private readonly GameScene scene = new GameScene();
    private readonly Animator animator = GameScene.Make<Animator>();
    private readonly TransitionController transition = GameScene.Make<TransitionController>();
    private readonly AudioMixer mixer = new AudioMixer();
    private readonly PauseInput pause = GameScene.Make<PauseInput>();
    private readonly GameObject canvas = new GameObject("PauseCanvas");
    private readonly SceneChanger changer;
    private readonly TransitionCaller caller;

    public SceneChangeAndPauseTests()
    {
        changer = transition.gameObject.AddComponent<SceneChanger>();
        caller = transition.gameObject.AddComponent<TransitionCaller>();
        transition.Set("transitionAnimator", animator).Set("sceneChanger", changer).Set("fadeImage", new GameObject("Fade")).Set("audioMixer", mixer);
        var exit = GameScene.Make<ChangeSceneTrigger>("Exit").Set("sceneName", "Level2").Set("transitionCaller", caller);
        exit.transform.position = Exit;
        exit.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        scene.With(transition, "transitionController").Inject(transition.gameObject);
        scene.Inject(pause.Set("pauseCanvas", canvas).gameObject);
        scene.Load();
    }

    [Fact]
    public void PlayerEnteringTheExitFadesOutAndTheFadeEventLoadsTheScene()
    {
        Engine.Run(3.1f);
        Assert.Equal((7000f, 0f), MuffleAndVolume());
        scene.Player.transform.position = Exit;
        Engine.Frame();
        Assert.True(animator.PendingTriggers.Contains("FadeIn") && !scene.Inputs.PlayerUI.enabled);
        Engine.Run(3.1f);
        Assert.Equal((0f, -50f), MuffleAndVolume());
        changer.ChangeScene();
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ANonPlayerIsIgnoredAndARegularFadeHoldsTheLoad()
    {
        new GameObject("Crate", typeof(Rigidbody), typeof(BoxCollider)).transform.position = Exit;
        Engine.Frame();
        Assert.Empty(animator.PendingTriggers);

        pause.OpenPauseMenu();
        transition.RegularFadeIn();
        changer.ChangeScene();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        transition.RegularFadeOut();
        caller.TransitionScene("Menu");
        Assert.Equal(1f, Time.timeScale);
        changer.ChangeSceneAsync();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseInputOpensAndClosesTheMenu()
    {
        scene.Inputs.PlayerUI.Pause.Press();
        Assert.True(canvas.activeSelf && Time.timeScale == 0f && !scene.Inputs.PlayerMovement.enabled);
        scene.Inputs.PlayerUI.Pause.Release();
        scene.Inputs.PlayerUI.Pause.Press();
        Assert.True(!canvas.activeSelf && Time.timeScale == 1f && scene.Inputs.PlayerMovement.enabled);
    }

    private (float, float) MuffleAndVolume()
    {
        mixer.GetFloat("MasterMuffle", out var muffle);
        mixer.GetFloat("MasterVolume", out var volume);
        return (muffle, volume);
    }
}
