// Stands in for the Unity engine: scenes and UI.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public bool isLoaded => name != null;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.next_scene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Host.scene };
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        /// <summary>
        /// Value isn't clamped to maxValue here, unlike Unity's Slider.
        /// </summary>
        public float maxValue, value;
    }
}
