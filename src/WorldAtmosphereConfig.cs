using UnityEngine;

/// <summary>
/// One look of the world: sun colour, distant fog and ambience.
/// </summary>
[CreateAssetMenu(fileName = "Atmosphere_", menuName = "ScriptableObjects/World Atmosphere")]
public class WorldAtmosphereConfig : ScriptableObject
{
    public Color SunColor = Color.white;
    public float FogStartDistance;
    public float FogDensity;
    public float ambienceVolume = 1f;
    public AudioClip ambienceSound;
}
