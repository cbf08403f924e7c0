// Stand-in for Unity's uGUI (UnityEngine.UI, Canvas) plus the EventSystems, TMPro and Tilemaps namespaces: widgets keep state and raise events; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Base of the visible widgets.</summary>
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    /// <summary>A label. The static changed event (stand-in only) fires when text gets a different value.</summary>
    public class Text : Graphic
    {
        /// <summary>Stand-in only: called with the Text whose text property has just changed.</summary>
        public static System.Action<Text> changed;
        [SerializeField] private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (v == m_Text)
                {
                    return;
                }
                m_Text = v;
                changed?.Invoke(this);
            }
        }
    }

    /// <summary>An image; fillAmount is kept in [0, 1].</summary>
    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    /// <summary>Base of the interactive widgets.</summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>A check box; setting isOn to a new value raises onValueChanged.</summary>
    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        [SerializeField] private bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (value == m_IsOn)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>A slider; value is clamped to [minValue, maxValue] and a change raises onValueChanged.</summary>
    public class Slider : Selectable
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        void Set(float _v)
        {
            _v = Mathf.Clamp(_v, m_MinValue, m_MaxValue);
            if (_v == m_Value)
            {
                return;
            }
            m_Value = _v;
            onValueChanged.Invoke(_v);
        }
    }
}

namespace UnityEngine
{
    /// <summary>The root of a UI; nothing is kept.</summary>
    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Unity's UI event hub; nothing here is used by the game but the namespace.</summary>
    public class EventSystem : MonoBehaviour
    {
    }
}

namespace TMPro
{
    /// <summary>TextMesh Pro's label; the game only imports the namespace.</summary>
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
    }
}

namespace UnityEngine.Tilemaps
{
    /// <summary>Unity's tile map; the game only imports the namespace.</summary>
    public class Tilemap : Behaviour
    {
    }
}
