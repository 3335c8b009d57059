// Stand-in for UnityEngine.Rigidbody (Unity's engine is not available here): a body that the plain
// physics step moves by its velocity under gravity.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        internal Vector3? _movePosition;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            linearVelocity += mode switch
            {
                ForceMode.Force => force * (Time.fixedDeltaTime / mass),
                ForceMode.Acceleration => force * Time.fixedDeltaTime,
                ForceMode.Impulse => force / mass,
                _ => force
            };
        }

        public void MovePosition(Vector3 target)
        {
            _movePosition = target;
        }
    }
}
