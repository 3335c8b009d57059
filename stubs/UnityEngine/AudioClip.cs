// Stand-in for UnityEngine.AudioClip (Unity's engine is not available here): a named sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name = "")
        {
            this.name = name;
        }
    }
}
