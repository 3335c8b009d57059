/*
 * Runs scene transitions using an animator fade and audio mixer tweens. On Start, volume rises
 * from -50 to 0 and muffle rises from 0 to 7000 over three seconds. PlayTransitionIn reverses
 * both, disables input, triggers the fade and hands the target scene to the SceneChanger. The
 * regular fades skip the audio changes.
 */
using PrimeTween;
using UnityEngine;
using UnityEngine.Audio;
using VContainer;

public class TransitionController : MonoBehaviour
{
    [SerializeField] private Animator transitionAnimator;
    [SerializeField] private SceneChanger sceneChanger;
    [SerializeField] private GameObject fadeImage;
    [SerializeField] private AudioMixer audioMixer;

    [Inject] private PlayerController _playerController;
    
    private void Awake()
    {
        fadeImage.SetActive(true);
    }

    private void Start()
    {
        Tween.Custom(audioMixer, 0, 7000f, 3f, (mixer, val) =>
        {
            mixer.SetFloat("MasterMuffle", val);
        });

        Tween.Custom(audioMixer, -50f, 0f, 3f, (mixer, val) =>
        {
            mixer.SetFloat("MasterVolume", val);
        });
    }

    public void PlayTransitionIn(string sceneName)
    {
        // A fade-up still running from Start is stopped, so it does not fight the fade-out.
        Tween.StopAll(audioMixer);
        Tween.Custom(7000f, 0f, 3f, (float val) =>
        {
            audioMixer.SetFloat("MasterMuffle", val);
        });

        // The current volume is read so that the fade-down starts wherever the fade-up had
        // reached.
        audioMixer.GetFloat("MasterVolume", out float masterVolume);

        Tween.Custom(masterVolume, -50f, 3f, (float val) =>
        {
            audioMixer.SetFloat("MasterVolume", val);
        });

        _playerController.DisableInputFull();
        // The time scale is reset because a paused game leaves it at 0.
        Time.timeScale = 1;
        transitionAnimator.SetTrigger("FadeIn");
        sceneChanger.SetSceneName(sceneName);
    }

    public void RegularFadeIn()
    {
        sceneChanger.Disable();
        transitionAnimator.SetTrigger("FadeIn");
    }

    public void RegularFadeOut()
    {
        sceneChanger.Enable();
        transitionAnimator.SetTrigger("FadeOut");
    }
}
