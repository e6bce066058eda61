// Stand-in for the Unity engine, not the engine: the UI and scene management the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }

    public class Image : Component { public Sprite sprite; }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() { foreach (var call in listeners) call(); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public record struct Scene(string name);

    // The load happens at the end of the frame.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new(Engine.scene);
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.nextScene = sceneName;
    }
}
