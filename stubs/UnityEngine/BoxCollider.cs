// Stand-in for UnityEngine.BoxCollider (Unity's engine is not available here): its box is
// axis-aligned around the transform's world position, size times the lossy scale.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                var scale = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(center, scale), Vector3.Scale(size, scale));
            }
        }
    }
}
