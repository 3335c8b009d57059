using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents a data for the cursor visuals
/// </summary>
[CreateAssetMenu(fileName = "Cursor Scheme", menuName = "Interaction/Cursor Scheme")]
public class CursorScheme : ScriptableObject
{
    /// <summary>
    /// When false, only cursorSprite is used. When true, cursorAnimation frames change every
    /// animationStepTime seconds.
    /// </summary>
    public bool animated = false;

    [Space(20)] public Sprite cursorSprite;
    
    public float animationStepTime;

    [Space(5)]
    public bool looping;
    
    [Space(5)]
    public List<Sprite> cursorAnimation;
}
