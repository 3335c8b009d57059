// Stand-in for UnityEngine.Collider (Unity's engine is not available here): an axis-aligned box in
// the plain physics, solid or a trigger.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;
        public bool isTrigger;
        public PhysicsMaterial sharedMaterial;

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }

        public abstract Bounds bounds { get; }
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
    }
}
