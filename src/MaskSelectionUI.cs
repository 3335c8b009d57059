/*
 * Shows one mask's sprite and reacts to that mask's select and deselect events. It slides the root
 * up or down and fades the selection tint over a quarter second. Configure subscribes to the
 * events and OnDestroy unsubscribes.
 */
using PrimeTween;
using UnityEngine;
using UnityEngine.UI;

public class MaskSelectionUI : MonoBehaviour
{
    [SerializeField] private Image maskImage;
    [SerializeField] private RectTransform root;

    private MaskOfHumanity _mask;

    [Header("Selection")]
    [SerializeField] private Image maskSelection;
    [SerializeField] private Color selectedColor;
    [SerializeField] private Color deSelectedColor;
    
    public void Configure(MaskOfHumanity mask)
    {
        _mask = mask;
        _mask.OnMaskSelected += Select;
        _mask.OnMaskDeselected += Deselect;
        
        maskImage.sprite = _mask.MaskSprite;
    }

    private void OnDestroy()
    {
        // If Configure was never called, nothing was subscribed.
        if (_mask == null) return;
        
        _mask.OnMaskSelected -= Select;
        _mask.OnMaskDeselected -= Deselect;
    }

    private void Select()
    {
        // Tweens still running on both targets are stopped first, so rapid select and deselect
        // events never leave two tweens driving one value. The colour tween starts from the
        // current tint.
        Tween.StopAll(root);
        Tween.StopAll(maskSelection);
        
        Tween.UIAnchoredPositionY(root, 15f, .25f);

        Tween.Color(maskSelection, maskSelection.color, selectedColor, .25f);
    }

    private void Deselect()
    {
        Tween.StopAll(root);
        Tween.StopAll(maskSelection);
        
        Tween.UIAnchoredPositionY(root, 0f, .25f);

        Tween.Color(maskSelection, maskSelection.color, deSelectedColor, .25f);
    }
}
