// Stand-in for the Unity engine, which can't run here: only what the scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    private Transform _parent;
    private readonly List<Transform> _children = new();

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;

    // Keeps the local position and rotation.
    public Transform parent
    {
        get => _parent;
        // Unity's parent setter instead keeps the world position and rotation.
        set
        {
            _parent?._children.Remove(this);
            _parent = value;
            _parent?._children.Add(this);
            gameObject.Refresh();
        }
    }

    public Vector3 position
    {
        get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
        set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => _parent == null ? localRotation : _parent.rotation * localRotation;
        set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
    }

    /// <summary>
    /// Write-only here; Unity can read it too.
    /// </summary>
    public Vector3 eulerAngles
    {
        set => rotation = Quaternion.Euler(value.x, value.y, value.z);
    }

    public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
    public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();
}
