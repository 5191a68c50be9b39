using FENRARA;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    static CameraManager _Instance;
    public static CameraManager Instance { get => _Instance; }

    public CameraHandler MainCamera;
    public Camera GamePlayCamera;
    public OrbitCamera orbitCamera;

    private void Awake()
    {
        if (!_Instance)
        {
            _Instance = this;
        }
    }

    /// <summary>
    /// The orbit rig turns to this target while focus is on.
    /// </summary>
    public void SetTarget(Transform target)
    {
        orbitCamera.focusTarget = target;
    }

    public void Focus(bool focus)
    {
        orbitCamera.focus = focus;
    }
}
