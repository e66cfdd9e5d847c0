// Stand-in for Unity's scene management: the host names the active scene; there is no loading.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene activeScene = new Scene { name = "" };

        public static Scene CreateScene(string pName) => new Scene { name = pName };

        public static bool SetActiveScene(Scene pScene)
        {
            activeScene = pScene;
            return true;
        }

        public static Scene GetActiveScene() => activeScene;
    }
}
