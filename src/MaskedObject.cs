/*
 * Fades a set of renderers in when its mask is selected and out when it is deselected, by tweening
 * the shader's _Visibility float. The linked interaction is enabled only while the object is
 * shown. Awake subscribes to the mask asset's callbacks and hides the object. OnDestroy
 * unsubscribes so the shared asset stops calling this component.
 */
using System.Collections.Generic;
using PrimeTween;
using UnityEngine;

public class MaskedObject : MonoBehaviour
{
    [SerializeField] private List<Renderer> gfxList;
    [SerializeField] private MaskOfHumanity maskOfHumanity;
    [SerializeField] private float fadingTime = 1f;
    [SerializeField] private AbstractInteractable interaction;

    private static readonly int MaskedObjectFade = Shader.PropertyToID("_Visibility");

    private void Awake()
    {
        if (interaction)
        {
            interaction.SetActiveState(false);
        }
        
        maskOfHumanity.OnMaskSelected += Show;
        maskOfHumanity.OnMaskDeselected += Hide;
        Hide();
    }

    private void OnDestroy()
    {
        maskOfHumanity.OnMaskSelected -= Show;
        maskOfHumanity.OnMaskDeselected -= Hide;
    }

    private void Show()
    {
        if (interaction)
        {
            interaction.SetActiveState(true);
        }
        // The tween starts from the first renderer's current value, so reversing mid-fade
        // continues from there; e.g. at 0.4, Show tweens from 0.4 to 1 over fadingTime.
        Tween.Custom(gfxList[0].material.GetFloat(MaskedObjectFade), 1, fadingTime, value =>
        {
            foreach (var gfx in gfxList)
            {
                gfx.material.SetFloat(MaskedObjectFade, value);
            }
        });
    }

    private void Hide()
    {
        if (interaction)
        {
            interaction.SetActiveState(false);
        }
        
        Tween.Custom(gfxList[0].material.GetFloat(MaskedObjectFade), 0, fadingTime, value =>
        {
            foreach (var gfx in gfxList)
            {
                gfx.material.SetFloat(MaskedObjectFade, value);
            }
        });
    }
}
