/*
 * Small factory helpers that create a named UI object with a RectTransform, parent it when a
 * parent is given, and add the requested component. The builders compose their screens from these.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Ui
{
    public static GameObject Obj(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        return go;
    }

    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent)
    {
        return Add<Image>(name, parent);
    }

    public static Slider Slider(string name, Transform parent)
    {
        return Add<Slider>(name, parent);
    }

    /// <summary>
    /// The button gets an Image on the same object. A null onClick attaches no listener, which is
    /// how the hero button template is made.
    /// </summary>
    public static Button Button(string name, Transform parent, Action onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(() => onClick());
        }
        return button;
    }

    /// <summary>
    /// Attaches an ActionButton that stores separate actions for press and release.
    /// </summary>
    public static ActionButton Hold(GameObject go, Action down, Action up)
    {
        ActionButton ab = go.AddComponent<ActionButton>();
        ab.actionOnDown = down;
        ab.actionOnUp = up;
        return ab;
    }

    /// <summary>
    /// Size is only set when width is positive; height is then applied as given, even if it is
    /// zero.
    /// </summary>
    public static RectTransform Panel(string name, Transform parent, float width = 0, float height = 0)
    {
        RectTransform rt = Obj(name, parent).GetComponent<RectTransform>();
        if (width > 0)
        {
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        }
        return rt;
    }

    /// <summary>
    /// The object is named after the type, so Menu&lt;BattleMenu&gt; creates an object called
    /// BattleMenu.
    /// </summary>
    public static T Menu<T>(Transform parent) where T : BasicMenu
    {
        return Add<T>(typeof(T).Name, parent);
    }

    public static void SetPosition(Component c, float x, float y)
    {
        c.transform.localPosition = new Vector3(x, y, 0);
    }
}
