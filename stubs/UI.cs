// Stand-in for Unity's UI, events and scene manager (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.SceneManagement). Not Unity; only what the scripts and the host call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }

    // Setting value to another entry tells onValueChanged, as a player's choice does.
    public class Dropdown : Behaviour
    {
        public readonly List<string> options = new List<string>();
        public readonly UnityEvent<int> onValueChanged = new UnityEvent<int>();
        int chosen;

        public int value
        {
            get => chosen;
            set
            {
                if (value == chosen) return;
                chosen = value;
                onValueChanged.Invoke(value);
            }
        }

        public void SetValueWithoutNotify(int input) => chosen = input;
        public void AddOptions(List<string> entries) => options.AddRange(entries);
        public void ClearOptions()
        {
            options.Clear();
            chosen = 0;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> listeners;
        public void AddListener(UnityAction<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    // Loading takes effect at the end of the frame; the host registers each build index's scene.
    public class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };

        public static void LoadScene(int sceneBuildIndex)
        {
            if (Engine.scenes.ContainsKey(sceneBuildIndex)) Engine.sceneToLoad = sceneBuildIndex;
            else Console.WriteLine("Error: scene " + sceneBuildIndex + " can't be loaded: no scene has that build index.");
        }
    }
}
