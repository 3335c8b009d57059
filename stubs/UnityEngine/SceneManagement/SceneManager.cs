// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity's engine is not available here):
// loading a scene destroys the current scene's objects and makes the new name active. Engine scenes
// are not written, so the new scene holds nothing.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static Scene ActiveScene = new Scene("Main");

        public static Scene GetActiveScene()
        {
            return ActiveScene;
        }

        public static void LoadScene(string sceneName)
        {
            foreach (var gameObject in Engine.SceneObjects())
                if (gameObject && gameObject.transform.parent == null && !gameObject._keepOnLoad)
                    Object.Destroy(gameObject);
            ActiveScene = new Scene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
