// Stand-in for Unity's UI and scene management (UnityEngine.UI, UnityEngine.SceneManagement), written
// for this project so that its scripts run without Unity: widgets hold their values and draw nothing;
// scenes are built by the host's code in place of scene files.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Slider : Behaviour
    {
        float min, max = 1, current;

        public class SliderEvent
        {
            readonly List<Action<float>> listeners = new List<Action<float>>();
            public void AddListener(Action<float> call) { listeners.Add(call); }
            internal void Invoke(float value) { foreach (Action<float> call in listeners.ToArray()) call(value); }
        }

        public SliderEvent onValueChanged { get; private set; } = new SliderEvent();
        public float minValue { get { return min; } set { min = value; current = Math.Max(min, Math.Min(max, current)); } }
        public float maxValue { get { return max; } set { max = value; current = Math.Max(min, Math.Min(max, current)); } }

        public float value
        {
            get { return current; }
            set
            {
                float clamped = Math.Max(min, Math.Min(max, value));
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }

        // Listeners added at run time are not copied with the slider.
        internal override Component Clone()
        {
            Slider copy = (Slider)base.Clone();
            copy.onValueChanged = new SliderEvent();
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>Scenes in build order, each built by the host's code; a load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static string[] buildOrder = new string[0];
        public static Action<string> build;
        internal static string active;

        public static Scene GetActiveScene() { return new Scene { name = active, buildIndex = Array.IndexOf(buildOrder, active) }; }

        static bool Known(string name)
        {
            if (Array.IndexOf(buildOrder, name) >= 0) return true;
            Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return false;
        }

        public static void LoadScene(string name) { if (Known(name)) Engine.pendingScene = name; }

        public static AsyncOperation LoadSceneAsync(int index) { return LoadSceneAsync(index < buildOrder.Length ? buildOrder[index] : "#" + index); }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            if (!Known(name)) return null;
            AsyncOperation op = new AsyncOperation { scene = name };
            Engine.loads.Add(op);
            return op;
        }
    }
}
