// Stand-in for Volumetric Fog & Mist 2's VolumetricFog (package not available here): copies its profile into the material.
using UnityEngine;

namespace VolumetricFogAndMist2
{
    public class VolumetricFog : MonoBehaviour
    {
        public VolumetricFogProfile profile;
        public Material fogMaterial;

        public void UpdateMaterialProperties()
        {
            if (fogMaterial == null)
                fogMaterial = new Material();
            fogMaterial.SetFloat(Shader.PropertyToID("_DistantFogStartDistance"), profile.distantFogStartDistance);
            fogMaterial.SetFloat(Shader.PropertyToID("_DistantFogDistanceDensity"), profile.distantFogDistanceDensity);
        }
    }
}
