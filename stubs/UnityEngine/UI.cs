// A stand-in for the Unity engine: RectTransform, Canvas and the UI widgets. Nothing is drawn;
// the host reads Text and Image values, and Click stands in for a pointer click.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Holds the plain values of Unity's UI widgets for the host to read, and Click and Type stand
    /// in for pointer input, raising a widget's event only when it is active and interactable.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        [SerializeField]
        private string m_Text = "";

        /// <summary>Given null, it keeps "" as Unity's Text does.</summary>
        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color disabledColor;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };

        /// <summary>Only an active, interactable widget takes a click.</summary>
        protected bool Clickable
        {
            // Parent CanvasGroups play no part here, unlike Unity, where a CanvasGroup with
            // interactable off also makes the widgets under it refuse input.
            get { return interactable && isActiveAndEnabled; }
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>What a pointer click does: raises onClick.</summary>
        public bool Click()
        {
            if (!Clickable)
                return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField]
        private bool m_IsOn;

        /// <summary>Setting a new value raises onValueChanged.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>What a pointer click does: flips isOn.</summary>
        public bool Click()
        {
            if (!Clickable)
                return false;
            isOn = !isOn;
            return true;
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();

        /// <summary>What typing and ending the edit does.</summary>
        public bool Type(string value)
        {
            if (!Clickable)
                return false;
            foreach (EventSystems.ISelectHandler h in GetComponents<EventSystems.ISelectHandler>())
                h.OnSelect(new EventSystems.BaseEventData());
            text = value;
            onEndEdit.Invoke(value);
            return true;
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        [SerializeField]
        private float m_Value;
        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, 0f, 1f);
                if (v == m_Value)
                    return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public void SetValueWithoutNotify(float input)
        {
            m_Value = Mathf.Clamp(input, 0f, 1f);
        }
    }
}
