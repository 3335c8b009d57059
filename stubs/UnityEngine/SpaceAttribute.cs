// Stand-in for UnityEngine.SpaceAttribute (Unity's engine is not available here): inspector spacing.
namespace UnityEngine
{
    public sealed class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;

        public SpaceAttribute(float height = 8f)
        {
            this.height = height;
        }
    }
}
