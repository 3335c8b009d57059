/*
 * Fades a renderer in or out by tweening the "_Intensity" shader float between 0 and 1 over
 * fadeTime.
 */
using PrimeTween;
using UnityEngine;

public class InvisibleObject : MonoBehaviour
{
    private static readonly int InvisibleObjectFade = Shader.PropertyToID("_Intensity");

    [SerializeField] private float fadeTime = 0.5f;
    [SerializeField] private Renderer gfx;

    public void Show()
    {
        Tween.Custom(0f, 1f, fadeTime, value =>
        {
            // Renderer.material gives this renderer its own material instance, so only this object
            // changes.
            gfx.material.SetFloat(InvisibleObjectFade, value);
        });
    }

    public void Hide()
    {
        Tween.Custom(1f, 0f, fadeTime, value =>
        {
            gfx.material.SetFloat(InvisibleObjectFade, value);
        });
    }
}
