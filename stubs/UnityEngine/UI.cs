// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): a plain engine
// that lets the game's scripts run on Mono. No rendering, physics or sound output; the widgets keep
// their values, and the host fires a button's onClick itself.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = value < 0f ? 0f : value > 1f ? 1f : value; } }
    }

    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        [SerializeField] bool m_Interactable = true;
        public ButtonClickedEvent onClick { get { return m_OnClick; } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    public class Toggle : MonoBehaviour
    {
        [SerializeField] bool m_IsOn;
        /// <summary>
        /// Setting isOn here only stores the value; Unity's Toggle also fires onValueChanged, which
        /// this stub lacks.
        /// </summary>
        public bool isOn { get { return m_IsOn; } set { m_IsOn = value; } }
    }

    // The range is 0 to 1.
    public class Slider : MonoBehaviour
    {
        [SerializeField] float m_Value;
        public float value { get { return m_Value; } set { m_Value = value < 0f ? 0f : value > 1f ? 1f : value; } }
    }

    public class Dropdown : MonoBehaviour
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] string m_Text;
            public OptionData(string text) { m_Text = text; }
        }

        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        public List<OptionData> options { get { return m_Options; } }

        // Clamped to the options (when there are any).
        public int value
        {
            get { return m_Value; }
            set { m_Value = m_Options.Count > 0 ? Math.Min(Math.Max(value, 0), m_Options.Count - 1) : Math.Max(value, 0); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// Always null in this stub, because the auto-property is never assigned; Unity returns the
        /// scene's current EventSystem.
        /// </summary>
        public static EventSystem current { get; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
    }
}
