// Stand-in for the engine's UI, event, scene, audio and TextMeshPro modules, not the modules
// themselves: only the members that src/ and the player call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        event Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        event Action<T0> calls;
        public void AddListener(Action<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        /// <summary>
        /// The root objects of every loaded scene, those kept by DontDestroyOnLoad first.
        /// </summary>
        public GameObject[] GetRootGameObjects() => Engine.roots.ToArray();
    }

    public static class SceneManager
    {
        /// <summary>
        /// Filled by the host: what builds each scene, as its scene file would hold it.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Destroys all that DontDestroyOnLoad does not keep, builds the scene and then wakes it.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in Engine.roots.ToArray())
            {
                if (!go.persistent)
                {
                    Object.Destroy(go);
                }
            }
            active = new Scene { name = sceneName };
            Engine.building = true;
            scenes[sceneName]();
            Engine.building = false;
            foreach (GameObject go in Engine.roots.ToArray())
            {
                Engine.Wake(go);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
