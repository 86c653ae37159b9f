// Stand-in for the Unity engine: plain replacement of UnityEngine's SceneManager, not Unity's code.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name { get; internal set; }
}

public static class SceneManager
{
    public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
}
