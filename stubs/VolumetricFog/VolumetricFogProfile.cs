// Stand-in for Volumetric Fog & Mist 2's VolumetricFogProfile (package not available here): distant fog settings.
using UnityEngine;

namespace VolumetricFogAndMist2
{
    public class VolumetricFogProfile : ScriptableObject
    {
        public float distantFogStartDistance;
        public float distantFogDistanceDensity;
    }
}
