// Stand-in for the Unity engine's UI (not Unity itself): the widgets that the game's scripts call.
// Nothing is drawn; text changes go to UnityStandIn.Host.Reported.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityStandIn;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        /// <summary>Layout is always current here.</summary>
        public static void ForceUpdateCanvases() { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value = "";

        public Color color { get; set; } = Color.black;

        public string text
        {
            get => value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                Host.Report("text " + name + ": " + value);
            }
        }
    }

    public class Image : Behaviour
    {
        float fill = 1;

        public Sprite sprite { get; set; }

        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable { get; set; } = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        float current;

        /// <summary>
        /// Changing maxValue leaves a larger current value as it is, whereas Unity clamps the
        /// slider's value again when its range changes; the lower bound is fixed at 0, with no
        /// minValue as in Unity.
        /// </summary>
        public float maxValue { get; set; } = 1;

        /// <summary>Clamped to 0..maxValue.</summary>
        public float value { get => current; set => current = value < 0 ? 0 : value > maxValue ? maxValue : value; }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }

        /// <summary>0 with the content's left edge at the view's, 1 with its right edge there.</summary>
        public float horizontalNormalizedPosition
        {
            get => Range <= 0 ? 0 : -content.anchoredPosition.x / Range;
            set => content.anchoredPosition = new Vector2(-value * Range, content.anchoredPosition.y);
        }

        float Range => content.sizeDelta.x - viewport.sizeDelta.x;
    }
}
