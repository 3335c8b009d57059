/*
 * Mask asset holding a sprite plus select and deselect callbacks that MaskController fires and
 * masked objects subscribe to.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "Mask_", menuName = "ScriptableObjects/Mask")]
public class MaskOfHumanity : ScriptableObject
{
    public Action OnMaskSelected;
    public Action OnMaskDeselected;
    public Sprite MaskSprite;
}
