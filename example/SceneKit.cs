using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What a Unity scene file holds, written in code: objects, their components and the references
/// that the inspector would set. Nothing is drawn: sprites, clips and textures are blank assets.
/// </summary>
public static class SceneKit
{
    /// <summary>An object under parent (or a root), optionally tagged and inactive.</summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) go.tag = tag;
        if (!active) go.SetActive(false);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    /// <summary>An object holding one component of type T, named after it unless a name is given.</summary>
    public static T New<T>(GameObject parent = null, string name = null, bool active = true, string tag = null) where T : Component =>
        Obj(name ?? typeof(T).Name, parent, active, tag).AddComponent<T>();

    /// <summary>Sets a field as the inspector would, private or public, on the type or its bases.</summary>
    public static T Set<T>(T target, string field, object value)
    {
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var f = type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                f.SetValue(target, value);
                return target;
            }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    public static GameObject Button(string name, GameObject parent, UnityAction onClick = null, bool active = true)
    {
        var go = Obj(name, parent, active);
        Add<Image>(go);
        var button = Add<Button>(go);
        if (onClick != null) button.onClick.AddListener(onClick);
        return go;
    }

    public static Text Text(string name, GameObject parent, string text = "", bool active = true)
    {
        var t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static AudioSource Audio(string name, GameObject parent) => New<AudioSource>(parent, name);

    /// <summary>An object with an Animator, as the panels that slide in and out have.</summary>
    public static Animator Anim(string name, GameObject parent, bool active = true) => New<Animator>(parent, name, active);

    public static AnimationClip Clip(string name, float length) => new AnimationClip { name = name, length = length };

    public static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>A collider, a trigger unless said otherwise.</summary>
    public static T Collider<T>(GameObject go, bool trigger = true) where T : Collider2D
    {
        var c = go.AddComponent<T>();
        c.isTrigger = trigger;
        return c;
    }
}
