// Stand-in for UnityEngine.Renderer (Unity's engine is not available here): draws nothing; material
// gives this renderer's own copy of the shared material; bounds is a unit box scaled.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material m_SharedMaterial;
        private Material _material;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get => m_SharedMaterial ??= new Material();
            set => m_SharedMaterial = value;
        }

        public Material material
        {
            get => _material ??= new Material(sharedMaterial);
            set => _material = value;
        }

        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
}
