// Stand-in for the Unity engine, which can't run here: only what the scripts call.
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }
    internal virtual bool Destroyed => destroyed;

    private static bool Alive(Object obj) => !ReferenceEquals(obj, null) && !obj.Destroyed;
    public static implicit operator bool(Object obj) => Alive(obj);
    // A destroyed object equals null, as in Unity.
    public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
    public static bool operator !=(Object a, Object b) => !(a == b);

    internal Object Clone() => (Object)MemberwiseClone();

    public static Object Instantiate(Object original) => ((GameObject)original).Copy(original.name + "(Clone)");
    public static void Destroy(Object obj) => ((GameObject)obj).Remove();
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    public static T FindObjectOfType<T>() where T : Object =>
        GameObject.scene.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(found => found != null);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    internal override bool Destroyed => gameObject.Destroyed;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    private bool _awake, _enabled, _started;

    // Awake once and OnEnable as the object comes alive in the scene, OnDisable as it goes.
    internal void Refresh()
    {
        bool live = gameObject.activeInHierarchy;
        if (live && !_awake)
        {
            _awake = true;
            Call("Awake");
            live = gameObject.activeInHierarchy;
        }
        if (live != _enabled)
        {
            _enabled = live;
            Call(live ? "OnEnable" : "OnDisable");
        }
    }

    // Start runs once before the first Update; Update and LateUpdate only once started.
    internal void Tick(string method)
    {
        if (_enabled && (method == "Start") != _started)
        {
            _started = true;
            Call(method);
        }
    }

    private void Call(string method) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}
