// Stand-in for the Unity engine's UI (not Unity, no Unity code): components whose fields hold
// values; a slider or dropdown set to a new value calls its listeners, as the real UI does.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        /// <summary>
        /// Starts as null in this stub, while Unity's Text starts with an empty string.
        /// </summary>
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class GraphicRaycaster : Behaviour { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        Image _image;
        /// <summary>The button's own Image unless another is set.</summary>
        public Image image { get => _image ?? (_image = GetComponent<Image>()); set => _image = value; }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn = true;
    }

    public class InputField : Selectable
    {
        public string text = string.Empty;
    }

    public class Slider : Selectable
    {
        float _value;
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => _value;
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? (float)System.Math.Round(value) : value, minValue, maxValue);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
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

        int _value;
        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get => _value;
            set
            {
                int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
                if (v == _value) return;
                _value = v;
                if (captionText != null) captionText.text = options[v].text;
                onValueChanged.Invoke(v);
            }
        }
    }
}
