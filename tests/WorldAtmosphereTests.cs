/*
 * Checks that loading the scene applies the start config's sun colour, fog settings and ambience,
 * and that changing the ambience clip restarts playback only for a different clip.
 */
using UnityEngine;
using VolumetricFogAndMist2;
using Xunit;

public class WorldAtmosphereTests
{
    [Fact]
    public void StartAppliesAndPushesTheStartConfigAndOnlyANewClipRestartsTheAmbience()
    {
        var scene = new GameScene();
        var wind = new AudioClip();
        var sun = GameScene.Make<Light>();
        var ambience = GameScene.Make<AudioSource>();
        var fog = GameScene.Make<VolumetricFog>();
        // The fog object starts inactive, so being active after Load shows that the controller
        // switched it on.
        fog.gameObject.SetActive(false);
        fog.profile = GameScene.Asset<VolumetricFogProfile>();
        var config = GameScene.Asset<WorldAtmosphereConfig>(c => (c.SunColor, c.FogStartDistance, c.FogDensity, c.ambienceVolume, c.ambienceSound) = (Color.red, 30f, 0.4f, 0.5f, wind));
        var atmosphere = GameScene.Make<WorldAtmosphereController>().Set("startConfig", config).Set("fogVolume", fog.gameObject).Set("sun", sun)
            .Set("fogProfile", fog.profile).Set("fog", fog).Set("worldAmbience", ambience);
        scene.With(atmosphere, "worldAtmosphereController").Load();
        Assert.True(fog.gameObject.activeSelf && sun.color == Color.red);
        Assert.True(ambience.isPlaying && ambience.clip == wind && ambience.volume == 0.5f);
        Assert.Equal(30f, fog.fogMaterial.GetFloat("_DistantFogStartDistance"));
        Assert.Equal(0.4f, fog.fogMaterial.GetFloat("_DistantFogDistanceDensity"));

        // Passing the clip already playing leaves the play count at 1.
        atmosphere.ChangeAmbienceAudioClip(wind);
        Assert.Equal(1, ambience.PlayCount);
        // Null differs from the current clip, so playback restarts with no clip and the count
        // reaches 2.
        atmosphere.ChangeAmbienceAudioClip(null);
        Assert.True(ambience.PlayCount == 2 && ambience.clip == null);
    }
}
