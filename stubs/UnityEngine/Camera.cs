// Stand-in for UnityEngine.Camera (Unity's engine is not available here): draws nothing; its
// matrices are real, so frustum tests and oblique projections work.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public RenderTexture targetTexture;
        private Matrix4x4? _projection;

        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>
        /// This is always the screen's ratio, even with a targetTexture, where Unity uses the
        /// texture's size.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;

        public Matrix4x4 worldToCameraMatrix =>
            Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;

        public Matrix4x4 projectionMatrix
        {
            get => _projection ?? Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            set => _projection = value;
        }

        public Matrix4x4 CalculateObliqueMatrix(Vector4 clipPlane)
        {
            var projection = projectionMatrix;
            var corner = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1f, 1f);
            var scaled = clipPlane * (2f / Vector4.Dot(clipPlane, corner));
            projection.SetRow(2, scaled - projection.GetRow(3));
            return projection;
        }
    }
}
