using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Makes the objects that Unity keeps in the game's scene files: panels, texts, buttons, sliders, inputs.
/// </summary>
internal static class Ui
{
    public static GameObject Node(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    public static T Node<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Node<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>A button with its label as a child text; onClick may be null when a script adds its own listener.</summary>
    public static Button Button(string name, Transform parent, string label, UnityAction onClick = null)
    {
        Button b = Node<Button>(name, parent);
        Text(name + "Txt", b.transform, label);
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>A panel's close button.</summary>
    public static Button Close(GameObject panel, UnityAction also = null)
    {
        return Button("CloseBtn", panel.transform, "关闭", () =>
        {
            panel.SetActive(false);
            also?.Invoke();
        });
    }

    public static Slider Slider(string name, Transform parent, float min, float max, float value)
    {
        Slider s = Node<Slider>(name, parent);
        s.maxValue = max;
        s.minValue = min;
        s.value = value;
        return s;
    }

    public static Sprite Sprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    /// <summary>Gives each unset Text, Image, Slider and InputField field of a script a leaf under its object,
    /// named after the field.</summary>
    public static T Fill<T>(T script) where T : Component
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(script) as UnityEngine.Object != null) continue;
            Type t = f.FieldType;
            if (t == typeof(Text) || t == typeof(Image) || t == typeof(Slider) || t == typeof(InputField))
                f.SetValue(script, Node(f.Name, script.transform).AddComponent(t));
        }
        return script;
    }
}
