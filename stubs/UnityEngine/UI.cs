// Stand-in of Unity's UI and events (Text, Image, Button, Slider, InputField, UnityEvent): fields and events only,
// nothing is drawn; the console player shows them as text.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract object CloneRemapped(Dictionary<object, object> map);

        internal static T Rebind<T>(T listener, Dictionary<object, object> map) where T : Delegate
        {
            return listener.Target != null && map.TryGetValue(listener.Target, out object target)
                ? (T)Delegate.CreateDelegate(typeof(T), target, listener.Method) : listener;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) Engine.Guard(() => call()); }

        internal override object CloneRemapped(Dictionary<object, object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction call in calls) copy.calls.Add(Rebind(call, map));
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) Engine.Guard(() => call(arg0)); }

        internal override object CloneRemapped(Dictionary<object, object> map)
        {
            var copy = (UnityEvent<T0>)Activator.CreateInstance(GetType());
            foreach (UnityAction<T0> call in calls) copy.calls.Add(Rebind(call, map));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        /// <summary>
        /// Setting text fires no event in this stub, unlike Unity's InputField, whose
        /// onValueChanged reports each change.
        /// </summary>
        public string text { get; set; } = "";
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        private float current, min, max = 1;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get { return min; } set { min = value; this.value = current; } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }

        /// <summary>Clamped to minValue..maxValue; a change fires onValueChanged.</summary>
        public float value
        {
            get { return current; }
            set
            {
                float v = Math.Max(min, Math.Min(max, value));
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
