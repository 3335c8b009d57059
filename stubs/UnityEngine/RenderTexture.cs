// Stand-in for UnityEngine.RenderTexture (Unity's engine is not available here): a sized target
// that is created and released; nothing is drawn into it.
namespace UnityEngine
{
    public class RenderTexture : Object
    {
        public int width;
        public int height;

        public bool IsCreated { get; private set; }

        public RenderTexture(int width, int height, int depth = 24)
        {
            this.width = width;
            this.height = height;
        }

        public bool Create()
        {
            return IsCreated = true;
        }

        public void Release()
        {
            IsCreated = false;
        }
    }
}
