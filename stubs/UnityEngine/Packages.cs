// A stand-in for the Unity engine's packages that the scripts in src/ call: audio mixing, scenes, UI,
// events, TextMeshPro and the first-person controller asset. They keep what is set on them.
using System;
using System.Collections.Generic;
using EngineHost;
using UnityEngine;

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene loads at the end of the frame.
        /// </summary>
        public static void LoadScene(string name)
        {
            Host.pendingScene = name;
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ForEach(call => call());
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class EventTrigger
    {
        public class TriggerEvent : Events.UnityEvent
        {
            /// <summary>
            /// Listeners get no event data here, unlike Unity, whose TriggerEvent passes it to each
            /// listener.
            /// </summary>
            public void Invoke(BaseEventData eventData)
            {
                Invoke();
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
        public Color color = new Color(1, 1, 1);

        public float alpha
        {
            get { return color.a; }
            set { color.a = value; }
        }
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class MouseLook
    {
        public bool lockCursor = true;

        /// <summary>
        /// Only the flag changes here; the Standard Assets version also unlocks and shows the
        /// cursor when given false.
        /// </summary>
        public void SetCursorLock(bool value)
        {
            lockCursor = value;
        }
    }

    public class FirstPersonController : MonoBehaviour
    {
        public MouseLook m_MouseLook = new MouseLook();
    }
}
