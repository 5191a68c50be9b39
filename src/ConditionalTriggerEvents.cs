using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An extra event that PuzzleManager fires after OnComplete once it is added there.
/// </summary>
public class ConditionalTriggerEvents : MonoBehaviour
{
    public UnityEvent Event;

    public void OnEvent()
    {
        Event?.Invoke();
    }
}
