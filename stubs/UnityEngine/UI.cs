// Stand-in for UnityEngine.UI: the uGUI components, holding their values and firing their events
// as Unity does when a value changes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [SerializeField] private Color m_Color = new Color(1, 1, 1, 1);
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";
        public FontStyle fontStyle;
        public int fontSize = 14;
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        private static Selectable selected;
        public bool interactable = true;

        /// <summary>Selecting another object ends the edit of the selected InputField, as Unity's EventSystem does.</summary>
        public void Select()
        {
            if (selected != null && selected != this && selected is InputField field && field.gameObject.activeInHierarchy) field.onEndEdit.Invoke(field.text);
            selected = this;
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] private bool m_IsOn;
        public ToggleGroup group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>In a group, turning one on turns the others off, and the last one on stays on.</summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                // In this stub a grouped toggle can never be switched off, as its ToggleGroup has
                // no allowSwitchOff; in Unity a group with allowSwitchOff lets the last toggle go
                // off.
                if (m_IsOn == value || (!value && group != null)) return;
                m_IsOn = value;
                if (value && group != null)
                    foreach (var other in Engine.AllSceneObjects().SelectMany(g => g.GetComponents<Toggle>()).Where(t => t != this && t.group == group && t.m_IsOn).ToList())
                    {
                        other.m_IsOn = false;
                        other.onValueChanged.Invoke(false);
                    }
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : Behaviour { }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] private float m_Value;
        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>A new bound clamps the value again, as in Unity.</summary>
        public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }

        public float value
        {
            get => m_Value;
            set
            {
                // There is no wholeNumbers rounding here, while Unity's Slider rounds the clamped
                // value when wholeNumbers is set.
                float v = value < minValue ? minValue : value > maxValue ? maxValue : value;
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [SerializeField] private string m_Text = "";
        public Graphic placeholder;
        public int selectionAnchorPosition { get; set; }
        public int selectionFocusPosition { get; set; }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get => m_Text;
            set
            {
                // No character limit or content validation is applied here, unlike Unity's
                // InputField.
                value ??= "";
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [SerializeField] private int m_Value;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        /// <summary>Clamped to the options; without options nothing changes.</summary>
        public int value
        {
            get => m_Value;
            set
            {
                if (value == m_Value || options.Count == 0) return;
                m_Value = Math.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(m_Value);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
        }

        public void AddOptions(List<string> texts) => options.AddRange(texts.Select(t => new OptionData(t)));
    }
}
