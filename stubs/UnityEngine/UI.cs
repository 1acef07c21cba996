// Part of the plain stand-in for the Unity engine: UnityEngine.UI. Values are plain data the game reads and writes;
// Graphics take raycasts; Button, Toggle, InputField, Dropdown and Slider fire their events as Unity does.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Something drawn on a canvas; it can be hit by a pointer when raycastTarget is on.</summary>
    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

        /// <summary>As in Unity ([RequireComponent(typeof(RectTransform))]), a Graphic makes its object a UI object.</summary>
        internal override void OnAddedInternal()
        {
            if (!(transform is RectTransform)) transform.SwapToRect();
        }
    }

    /// <summary>A text label.</summary>
    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    /// <summary>A sprite picture, optionally filled partly.</summary>
    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        [SerializeField] bool m_PreserveAspect;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp(value, 0f, 1f); } }

        public bool preserveAspect { get { return m_PreserveAspect; } set { m_PreserveAspect = value; } }
    }

    /// <summary>Base of the controls: interactable, honouring CanvasGroups up the tree.</summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        public virtual bool IsInteractable()
        {
            return m_Interactable && CanvasGroup.Allows(gameObject);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }

    /// <summary>A button: a click while active and interactable invokes onClick.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            Press();
        }

        void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    /// <summary>An on/off switch; a click flips isOn and fires onValueChanged.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (notify) m_OnValueChanged.Invoke(value);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
    }

    /// <summary>A text field; setting a different text fires onValueChanged.</summary>
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] string m_Text = "";
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public string text
        {
            get { return m_Text; }
            set { Set(value, true); }
        }

        void Set(string value, bool notify)
        {
            value = value ?? "";
            if (m_Text == value) return;
            m_Text = value;
            if (notify) m_OnValueChanged.Invoke(value);
        }
    }

    /// <summary>A choice among options; setting a different value fires onValueChanged, the same value does nothing.</summary>
    public class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] string m_Text;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                m_Text = text;
            }

            public string text { get { return m_Text; } set { m_Text = value; } }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        [SerializeField] Text m_CaptionText;
        [SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();

        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }

        public DropdownEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; RefreshShownValue(); } }

        public int value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        void Set(int input, bool notify)
        {
            if (input == m_Value || m_Options.Count == 0) return;
            m_Value = Mathf.Clamp(input, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (notify) m_OnValueChanged.Invoke(m_Value);
        }

        public void RefreshShownValue()
        {
            if (m_CaptionText != null) m_CaptionText.text = m_Options.Count > 0 && m_Value < m_Options.Count ? m_Options[m_Value].text : "";
        }

        public void AddOptions(List<string> newOptions)
        {
            foreach (string s in newOptions) m_Options.Add(new OptionData(s));
            RefreshShownValue();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }
    }

    /// <summary>A value between 0 and maxValue; a changed value fires onValueChanged. Pressing or dragging
    /// on it (left to right) sets the value from the pointer's x within its rect.</summary>
    public class Slider : Selectable, IDragHandler
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, true); } }

        public float value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (v == m_Value) return;
            m_Value = v;
            if (notify) m_OnValueChanged.Invoke(v);
        }

        public override void OnPointerDown(PointerEventData eventData) { SetFromPointer(eventData.position); }

        public virtual void OnDrag(PointerEventData eventData) { SetFromPointer(eventData.position); }

        void SetFromPointer(Vector2 position)
        {
            if (!IsInteractable() || !(transform is RectTransform rt)) return;
            Vector3[] c = new Vector3[4];
            rt.GetWorldCorners(c);
            value = Mathf.Lerp(m_MinValue, m_MaxValue, (position.x - c[0].x) / (c[3].x - c[0].x));
        }
    }

    /// <summary>A scrolling area: content and the normalized scroll position as plain values.</summary>
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content;
        Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }

        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set
            {
                Vector2 v = new Vector2(Mathf.Clamp(value.x, 0f, 1f), Mathf.Clamp(value.y, 0f, 1f));
                if (v == m_NormalizedPosition) return;
                m_NormalizedPosition = v;
            }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
        }

        /// <summary>
        /// Moves a top-anchored content vertically as Unity does: at position 1 its top meets the scroll area's top,
        /// at 0 its bottom meets the area's bottom (no move while it fits).
        /// </summary>
        void LateUpdate()
        {
            if (m_Content == null) return;
            float hidden = Mathf.Max(0f, m_Content.rect.height - ((RectTransform)transform).rect.height);
            m_Content.anchoredPosition = new Vector2(m_Content.anchoredPosition.x, (1f - m_NormalizedPosition.y) * hidden);
        }
    }

    /// <summary>Stacks the active children from the top edge down, spacing apart, centred across.</summary>
    public class VerticalLayoutGroup : UIBehaviour
    {
        public float spacing;

        void LateUpdate()
        {
            float y = 0f;
            foreach (Transform child in transform)
            {
                RectTransform rt = child as RectTransform;
                if (rt == null || !child.gameObject.activeSelf) continue;
                rt.anchorMin = rt.anchorMax = new Vector2(0.5f, 1f);
                rt.pivot = new Vector2(0.5f, 1f);
                rt.anchoredPosition = new Vector2(0f, -y);
                y += rt.rect.height + spacing;
            }
        }
    }
}
