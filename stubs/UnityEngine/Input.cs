// Stand-in for UnityEngine.Input (Unity's engine is not available here): GetAxis reads what the host
// set with SetAxis.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            return Axes.TryGetValue(axisName, out var value) ? value : 0f;
        }

        public static void SetAxis(string axisName, float value)
        {
            Axes[axisName] = value;
        }
    }
}
