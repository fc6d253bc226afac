// A stand-in for the Unity engine's scene manager and its UI and TextMeshPro packages, not the engine.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Action<string> build;  // the host builds the named scene
        internal static string next;
        internal static Scene active;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => next = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Behaviour
    {
        public float value, maxValue;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }
}
