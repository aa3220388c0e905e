// Stands in for Unity's UnityEngine.SceneManagement: scenes by name or build index, loaded after the frame.
namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name, int buildIndex);

    public static class SceneManager
    {
        private static readonly string[] buildOrder = { "Menu", "Scene0", "Scene1", "Scene2", "Scene3", "Credit" };
        private static Scene active;
        private static Scene? pending;

        public static Scene GetActiveScene() { return active; }

        /// <summary>
        /// An unknown name throws here, while Unity only logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) { LoadScene(System.Array.IndexOf(buildOrder, sceneName)); }

        public static void LoadScene(int sceneBuildIndex) { pending = new Scene(buildOrder[sceneBuildIndex], sceneBuildIndex); }

        // Called by the host after a frame: the load asked for takes effect, and the host builds that scene.
        public static bool FinishLoad()
        {
            if (pending == null) return false;
            active = pending.Value;
            pending = null;
            return true;
        }
    }
}
