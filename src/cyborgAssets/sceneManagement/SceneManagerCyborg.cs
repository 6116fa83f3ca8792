using UnityEngine.SceneManagement;

namespace Assets.com.cyborgAssets.sceneManagement
{
    /// <summary>
    /// Loads the scenes of the build by their index.
    /// </summary>
    public static class SceneManagerCyborg
    {
        public static void LoadScene(int buildIndex)
        {
            SceneManager.LoadScene(buildIndex);
        }
    }
}
