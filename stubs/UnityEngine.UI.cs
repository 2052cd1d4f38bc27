// Stand-in for Unity's UI package (namespace UnityEngine.UI): not Unity. An Image only keeps its
// sprite and colour; a Slider keeps its value and calls its listeners when the value changes.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent
        {
            readonly List<Action<float>> listeners = new List<Action<float>>();
            public void AddListener(Action<float> listener) => listeners.Add(listener);
            public void Invoke(float value) { foreach (var listener in listeners.ToArray()) listener(value); }
        }

        float current;
        public SliderEvent onValueChanged { get; } = new SliderEvent();

        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
