// Stand-in for Unity's UI package (UnityEngine.UI) and TextMeshPro (TMPro): only the members that
// this game's scripts and its host call.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Component
    {
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();
        private float current;

        /// <summary>Setting a new value fires onValueChanged.</summary>
        public float value
        {
            get { return current; }
            set
            {
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>onClick fires only while the button is interactable.</summary>
    public class Button : Component
    {
        public bool interactable = true;
        public readonly UnityEvent onClick = new UnityEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
