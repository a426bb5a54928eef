// Stand-in for Unity: UnityEngine.SceneManagement. The scene is swapped at the end of the frame
// and the host builds the named scene. Not Unity itself.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
    }
}
