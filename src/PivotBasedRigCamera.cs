using UnityEngine;

public abstract class PivotBasedRigCamera : TargetFollower
{

    protected Transform m_Cam;                  // the transform of the camera
    protected Transform m_Pivot;                // the point at which the camera pivots around

    protected Vector3 m_LastTargetPosition;




#region Awake

    protected virtual void Awake()
    {
        // find the camera in the object hierarchy
        m_Cam = GetComponentInChildren<Camera>().transform;
        // The pivot is always the camera's direct parent, so the rig needs that nesting.
        m_Pivot = m_Cam.parent;
    }

    #endregion


}
