// Stand-in for the Unity engine, which can't run here: only what the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object
{
    // Every object of the loaded scenes, children included.
    internal static readonly List<GameObject> scene = new();

    private readonly List<Component> _components = new();
    internal bool kept;
    internal bool inScene = true;

    /// <summary>
    /// Null until set, and any string is accepted here; Unity starts at "Untagged" and throws when
    /// a tag that is not defined is set.
    /// </summary>
    public string tag;

    public GameObject(string name)
    {
        this.name = name;
        activeSelf = true;
        transform = new Transform { gameObject = this };
        _components.Add(transform);
        scene.Add(this);
    }

    public Transform transform { get; }
    public bool activeSelf { get; private set; }
    public bool activeInHierarchy => activeSelf && inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public AudioSource audio => GetComponent<AudioSource>();

    public T AddComponent<T>() where T : Component => (T)Attach(Activator.CreateInstance<T>());

    private Component Attach(Component component)
    {
        component.gameObject = this;
        _components.Add(component);
        Refresh();
        return component;
    }

    public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
    internal IEnumerable<MonoBehaviour> Behaviours() => _components.OfType<MonoBehaviour>();

    public void SetActive(bool value)
    {
        activeSelf = value;
        Refresh();
    }

    internal void Refresh()
    {
        foreach (MonoBehaviour behaviour in Behaviours().ToList())
        {
            behaviour.Refresh();
        }
        foreach (Transform child in transform)
        {
            child.gameObject.Refresh();
        }
    }

    public static GameObject Find(string name) => scene.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
    public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);

    internal GameObject Copy(string copyName)
    {
        GameObject copy = new GameObject(copyName) { activeSelf = false, tag = tag };
        copy.transform.localPosition = transform.localPosition;
        copy.transform.localRotation = transform.localRotation;
        foreach (Component component in _components.Where(c => c != transform))
        {
            copy.Attach((Component)component.Clone());
        }
        foreach (Transform child in transform)
        {
            child.gameObject.Copy(child.name).transform.parent = copy.transform;
        }
        copy.SetActive(activeSelf);
        return copy;
    }

    /// <summary>
    /// Takes effect at once and calls no OnDestroy, while Unity's Destroy waits until the end of
    /// the frame and then calls OnDestroy.
    /// </summary>
    internal void Remove()
    {
        destroyed = true;
        inScene = false;
        scene.Remove(this);
        Refresh();
        foreach (Transform child in transform)
        {
            child.gameObject.Remove();
        }
    }
}
