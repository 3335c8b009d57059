/*
 * Drives the scene's sun color, distant fog start and density, and ambience clip and volume. Start
 * enables the fog volume and applies the starting config, then calls UpdateFog to refresh the
 * fog's material properties. ChangeAtmosphere only writes the light, the fog profile fields and
 * the audio volume.
 */
using UnityEngine;
using VolumetricFogAndMist2;

public class WorldAtmosphereController : MonoBehaviour
{
    [Header("Configuration")]
    [SerializeField] private WorldAtmosphereConfig startConfig;
    [SerializeField] private GameObject fogVolume;
    
    [Header("Control")]
    [SerializeField] private Light sun;
    [SerializeField] private VolumetricFogProfile fogProfile;
    [SerializeField] private VolumetricFog fog;
    [SerializeField] private AudioSource worldAmbience;

    private void Start()
    {
        fogVolume.SetActive(true);
        ChangeAtmosphere(startConfig.SunColor, startConfig.FogStartDistance, startConfig.FogDensity, startConfig.ambienceVolume);
        UpdateFog();
        ChangeAmbienceAudioClip(startConfig.ambienceSound);
    }

    public void ChangeAmbienceAudioClip(AudioClip clip)
    {
        // Assigning the clip that is already set is skipped, so the ambience does not restart from
        // the beginning.
        if (worldAmbience.clip == clip)
        {
            return;
        }
        worldAmbience.Stop();
        worldAmbience.clip = clip;
        worldAmbience.Play();
    }

    public void ChangeAtmosphere(Color sunColor, float fogStartDistance, float fogDensity, float ambienceVolume)
    {
        sun.color = sunColor;
        fogProfile.distantFogStartDistance = fogStartDistance;
        fogProfile.distantFogDistanceDensity = fogDensity;
        worldAmbience.volume = ambienceVolume;
    }

    public void UpdateFog()
    {
        fog.UpdateMaterialProperties();
    }
}
