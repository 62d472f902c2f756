// Stand-in for the Unity engine, which can't run here: only what the scripts call, and Host, the
// calls by which the example does the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class ScriptableObject : Object { }

public class AudioSource : Component
{
    public float volume = 1f;
}

public static class Time
{
    public static float timeScale = 1f;
    public static float deltaTime { get; internal set; }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

// Kept in memory for the run.
public static class PlayerPrefs
{
    private static readonly Dictionary<string, int> _ints = new();

    public static int GetInt(string key, int defaultValue = 0) => _ints.TryGetValue(key, out int value) ? value : defaultValue;
    public static void SetInt(string key, int value) => _ints[key] = value;
    public static void Save() { }
}

public static class Resources
{
    public static T Load<T>(string path) where T : Object => Host.Assets.GetValueOrDefault(path) as T;
}

public static class Application
{
    // Drops all but the kept objects; the host builds the scene.
    public static void LoadLevel(string name)
    {
        GameObject.scene.Where(go => go.transform.parent == null && !go.kept).ToList().ForEach(go => go.Remove());
        Host.LoadScene(name);
    }
}

public static class Host
{
    // Builds the named scene, as Unity would from its scene file.
    public static Action<string> LoadScene;
    public static readonly Dictionary<string, Object> Assets = new();

    // An object outside every scene, as a prefab is.
    public static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name) { inScene = false };
        GameObject.scene.Remove(prefab);
        return prefab;
    }

    // Start where due, then Update, then LateUpdate.
    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        List<MonoBehaviour> behaviours = GameObject.scene.SelectMany(go => go.Behaviours()).ToList();
        foreach (string method in new[] { "Start", "Update", "LateUpdate" })
        {
            behaviours.ForEach(behaviour => behaviour.Tick(method));
        }
    }
}
