// Stand-in for UnityEngine.HeaderAttribute (Unity's engine is not available here): an inspector label.
namespace UnityEngine
{
    public sealed class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
