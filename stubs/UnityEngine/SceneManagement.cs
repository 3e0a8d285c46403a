// Stand-in for the Unity engine's scene loading (not Unity, no Unity code): a load runs at the end
// of the next frame through the builder that the host registered under the scene's name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.QueueLoad(sceneName);
    }
}
