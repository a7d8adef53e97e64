// Stand-in for the Unity engine: the members of UnityEngine.UI, TMPro and UnityEngine.SceneManagement that the
// game's scripts call. Nothing is drawn; a scene load is done by Engine at the end of the frame.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.scenes[Engine.activeScene].name, buildIndex = Engine.activeScene };
        }
    }
}
