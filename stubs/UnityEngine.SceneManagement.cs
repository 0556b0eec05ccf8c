// Stand-in for the Unity engine's scene loading (the engine can't be had here): the load takes
// effect at the end of the step, and the scenes stand-in builds the scene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
    }
}
