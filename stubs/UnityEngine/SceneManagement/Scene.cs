// Stand-in for UnityEngine.SceneManagement.Scene (Unity's engine is not available here): a scene's name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }

        public Scene(string name)
        {
            this.name = name;
        }
    }
}
