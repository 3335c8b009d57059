// Stand-in for UnityEngine.Material (Unity's engine is not available here): float properties by id.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, this material can be built with no arguments and has no shader.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            _floats = new Dictionary<int, float>(source._floats);
        }

        public float GetFloat(int nameID)
        {
            return _floats.TryGetValue(nameID, out var value) ? value : 0f;
        }

        public float GetFloat(string propertyName)
        {
            return GetFloat(Shader.PropertyToID(propertyName));
        }

        public void SetFloat(int nameID, float value)
        {
            _floats[nameID] = value;
        }

        public void SetFloat(string propertyName, float value)
        {
            SetFloat(Shader.PropertyToID(propertyName), value);
        }
    }
}
