// Stand-in for Unity's UI and scene management (namespaces UnityEngine.UI and UnityEngine.SceneManagement):
// labels, images and buttons hold their state; the host wires a button's click. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        /// <summary>What a click does, as the scene's OnClick list would call it; wired by the host.</summary>
        public Action onClick;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.LoadAsync(sceneName);
    }
}
