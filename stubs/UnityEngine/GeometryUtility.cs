// Stand-in for UnityEngine.GeometryUtility (Unity's engine is not available here): Unity's conventions, plain arithmetic.
namespace UnityEngine
{
    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            return CalculateFrustumPlanes(camera.projectionMatrix * camera.worldToCameraMatrix);
        }

        // Planes from the clip-space rows (OpenGL z in -1..1): left, right, bottom, top, near, far; normals inward.
        public static Plane[] CalculateFrustumPlanes(Matrix4x4 worldToProjectionMatrix)
        {
            Vector4 r0 = worldToProjectionMatrix.GetRow(0);
            Vector4 r1 = worldToProjectionMatrix.GetRow(1);
            Vector4 r2 = worldToProjectionMatrix.GetRow(2);
            Vector4 r3 = worldToProjectionMatrix.GetRow(3);
            return new Plane[]
            {
                MakePlane(r3 + r0), MakePlane(r3 - r0), MakePlane(r3 + r1),
                MakePlane(r3 - r1), MakePlane(r3 + r2), MakePlane(r3 - r2)
            };
        }

        private static Plane MakePlane(Vector4 v)
        {
            float m = ((Vector3)v).magnitude;
            return new Plane((Vector3)v, m > 0f ? v.w / m : v.w);
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 c = bounds.center;
            Vector3 e = bounds.extents;
            foreach (Plane p in planes)
            {
                Vector3 n = p.normal;
                float r = Mathf.Abs(n.x) * e.x + Mathf.Abs(n.y) * e.y + Mathf.Abs(n.z) * e.z;
                if (p.GetDistanceToPoint(c) + r < 0f)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
