// A plain stand-in for the Unity engine, not the engine: scene loading and UI text.

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            foreach (var obj in Engine.objects.ToArray())
                Object.Destroy(obj);
            Engine.scenes[sceneName]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}
