// Stand-in for UnityEngine.PhysicsMaterial (Unity's engine is not available here): a named surface.
namespace UnityEngine
{
    public class PhysicsMaterial : Object
    {
        public PhysicsMaterial(string name = "")
        {
            this.name = name;
        }
    }
}
