// Stand-in for UnityEngine.Sprite (Unity's engine is not available here): a named image.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name = "")
        {
            this.name = name;
        }
    }
}
