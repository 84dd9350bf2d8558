// The scene builders' helpers: objects under a parent, labels, images, buttons and trigger boxes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene objects: Obj makes a named object under an optional parent at a world position, and
/// the builders layer a Text, Image, Button or BoxCollider onto it. Btn wires its click action
/// directly and dims a disabled button to half alpha. Hidden scales a button to nothing and
/// disables it. Dialog returns an inactive object for the caller to show later.
/// </summary>
public static class Ui
{
    /// <summary>Hold buttons: what pressing and releasing each does, by object name.</summary>
    public static readonly Dictionary<string, (Action down, Action up)> holds = new Dictionary<string, (Action, Action)>();

    public static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        // The position is set after parenting, so x and y are world coordinates, not offsets from
        // the parent.
        o.transform.position = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    public static Text Label(string name, GameObject parent, string text = "0", bool active = true)
    {
        var t = Add<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    public static Image Bar(string name, GameObject parent)
    {
        var i = Add<Image>(name, parent);
        // Bars start empty because the stub Image defaults its fill to 1.
        i.fillAmount = 0;
        return i;
    }

    public static GameObject Btn(string name, GameObject parent, Action click, float x = 0, float y = 0, bool on = true)
    {
        var o = Obj(name, parent, true, x, y);
        // Half alpha marks an unpressable button, and a pressable one stays opaque.
        o.AddComponent<Image>().color = new Color(1, 1, 1, on ? 1 : 0.5f);
        var b = o.AddComponent<Button>();
        b.onClick = click;
        b.enabled = on;
        return o;
    }

    /// <summary>A button shrunk away and switched off, as the menu keeps the one it doesn't offer.</summary>
    public static void Hidden(GameObject button)
    {
        // The object stays active, so it still counts as shown while its scale hides it.
        button.transform.localScale = new Vector3(0, 0, 1);
        button.GetComponent<Button>().enabled = false;
    }

    public static GameObject Box(string name, string tag, GameObject parent = null)
    {
        var o = Obj(name, parent);
        o.tag = tag;
        o.AddComponent<BoxCollider>();
        return o;
    }

    public static GameObject Dialog(string name, GameObject parent = null) => Obj(name, parent, false);

    public static Sprite Art(string name) => new Sprite { name = name };
}
