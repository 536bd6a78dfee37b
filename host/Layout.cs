using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers that lay out a scene in code, as the Unity editor would have: objects, components and
/// the references between them. Art is a blank placeholder.
/// </summary>
static class Layout
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    public static GameObject Obj(string name, GameObject parent, Vector3 position)
    {
        var go = Obj(name, parent);
        go.transform.position = position;
        return go;
    }

    /// <summary>A new object holding a new component of type T.</summary>
    public static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A button whose click calls the given handler, as its onClick is wired in the editor.</summary>
    public static Button Button(GameObject go, Action onClick)
    {
        var button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    public static Sprite[] Sprites(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
    }

    public static List<T> List<T>(IEnumerable<T> items) { return items.ToList(); }

    /// <summary>Fills the tree, then takes it out of the scene as a prefab that only Instantiate copies.</summary>
    public static GameObject Prefab(GameObject go)
    {
        FillTree(go);
        Runtime.MakePrefab(go);
        return go;
    }

    public static void FillTree(GameObject go)
    {
        foreach (var c in go.GetComponents<MonoBehaviour>()) Fill(c);
        foreach (Transform child in go.transform) FillTree(child.gameObject);
    }

    /// <summary>
    /// Gives every serialized field still empty what Unity's serializer and a finished scene would:
    /// an object reference gets a new child object of its type (for a GameObject, an inactive child
    /// with a blank image, as a panel or marker that the scripts show), art gets a blank placeholder, arrays
    /// and lists are empty rather than null, strings are empty, and serializable classes are made.
    /// So a scene's layout names only what the jobs need.
    /// </summary>
    public static void FillScene()
    {
        foreach (var go in Runtime.SceneObjects().Where(g => g.transform.parent == null).ToList()) FillTree(go);
    }

    static readonly HashSet<object> filled = new HashSet<object>(ReferenceEqualityComparer.Instance);

    static void Fill(object target)
    {
        if (!filled.Add(target)) return;
        var owner = target as Component;
        for (var type = target.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                object value = f.GetValue(target);
                Type t = f.FieldType;
                if (value != null)
                {
                    if (t.IsDefined(typeof(SerializableAttribute)) && !t.IsValueType && !(value is IList) && t != typeof(string)) Fill(value);
                    continue;
                }
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (typeof(IList).IsAssignableFrom(t)) f.SetValue(target, Activator.CreateInstance(t));
                else if (owner != null && t == typeof(GameObject)) f.SetValue(target, Make<Image>(f.Name, owner.gameObject, false).gameObject);
                else if (owner != null && typeof(Transform).IsAssignableFrom(t)) f.SetValue(target, Obj(f.Name, owner.gameObject).transform);
                else if (owner != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                    f.SetValue(target, Obj(f.Name, owner.gameObject).AddComponent(t));
                else if (typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
                {
                    var art = (UnityEngine.Object)Activator.CreateInstance(t);
                    art.name = f.Name;
                    f.SetValue(target, art);
                }
                else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute)))
                {
                    value = Activator.CreateInstance(t);
                    f.SetValue(target, value);
                    Fill(value);
                }
            }
    }

    /// <summary>Registers a scene: its layout, then the filling of what it leaves empty.</summary>
    public static void Scene(string name, Action build)
    {
        Runtime.RegisterScene(name, () =>
        {
            filled.Clear();
            build();
            FillScene();
        });
    }
}
