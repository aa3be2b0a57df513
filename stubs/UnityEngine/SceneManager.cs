// Stand-in for Unity's scene manager: not the engine.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // at the end of the frame, everything not kept goes and the scene the host registered under that index is built
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
