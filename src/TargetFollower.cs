using UnityEngine;

/// <summary>
/// Base of the camera rigs: follows m_Target every frame after the rig's own Update.
/// </summary>
public abstract class TargetFollower : MonoBehaviour
{
    [SerializeField] protected Transform m_Target;
    public Transform Target { get { return m_Target; } }

    private void LateUpdate()
    {
        FollowTarget(Time.deltaTime);
    }

    protected abstract void FollowTarget(float deltaTime);
}
