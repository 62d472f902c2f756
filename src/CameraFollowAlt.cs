using UnityEngine;

/// <summary>
/// The race camera: keeps the intro view it has in the scene until SetSceneCamera, then follows
/// the player's car from one of its views.
/// </summary>
public class CameraFollowAlt : MonoBehaviour
{
    [SerializeField]
    private Transform _target;
    /// <summary>
    /// Offsets from the car, in the car's frame.
    /// </summary>
    [SerializeField]
    private Vector3[] _views;

    private int _view = -1;

    public void SetSceneCamera()
    {
        _view = 0;
    }

    public void SwitchViews()
    {
        _view = (_view + 1) % _views.Length;
    }

    private void LateUpdate()
    {
        if (_view < 0)
        {
            return;
        }
        transform.position = _target.position + _target.rotation * _views[_view];
        transform.rotation = _target.rotation;
    }
}
