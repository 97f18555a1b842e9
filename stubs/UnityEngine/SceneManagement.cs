// Stand-in for UnityEngine.SceneManagement: loads go through the scene builders registered with Engine.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // As in Unity, the load happens at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
