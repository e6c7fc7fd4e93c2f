// The plain Unity stand-in's scene loading, and the UI values that the scripts set; nothing is drawn.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            // Objects go at once; Unity finishes a load in the next frame.
            Engine.scene.RemoveAll(g => !g.kept);
            Engine.loadedScene = sceneName;
        }
    }
}

namespace UnityEngine.UI { public class Slider { public float value; } }

namespace TMPro { public class TextMeshProUGUI { public string text; } }
