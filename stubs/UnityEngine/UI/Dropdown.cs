// Stand-in for Unity's UnityEngine.UI.Dropdown: a list of options and the chosen index (kept within the list) that reports changes; no pop-up list is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string m_Text;
            public string text { get { return m_Text; } }
            public OptionData(string text) { m_Text = text; }
        }

        [SerializeField] private Text m_CaptionText;
        [SerializeField] private int m_Value;
        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private UnityEvent<int> m_OnValueChanged = new UnityEvent<int>();

        public List<OptionData> options { get { return m_Options; } }
        public UnityEvent<int> onValueChanged { get { return m_OnValueChanged; } }

        // The index is clamped to the list; with no options, or no change, nothing happens.
        public int value
        {
            get { return m_Value; }
            set
            {
                if (options.Count == 0) return;
                int v = Mathf.Clamp(value, 0, options.Count - 1);
                if (v == m_Value) return;
                m_Value = v;
                RefreshShownValue();
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        // Shows the chosen option's text in the caption.
        public void RefreshShownValue()
        {
            OptionData data = options.Count > 0 ? options[Mathf.Clamp(m_Value, 0, options.Count - 1)] : null;
            if (m_CaptionText != null) m_CaptionText.text = data != null && data.text != null ? data.text : "";
        }

        public void AddOptions(List<string> options)
        {
            foreach (var s in options) this.options.Add(new OptionData(s));
            RefreshShownValue();
        }

        // The chosen index is kept, as the callers expect; RefreshShownValue clamps what is shown.
        public void ClearOptions() { options.Clear(); RefreshShownValue(); }
    }
}
