/*
 * Hands a serialized NPCState to its NPCStateManager whenever the component is enabled, and lets
 * callers ask that manager to advance or end the state; each call logs an error and does nothing
 * when no Actor is set.
 */
using UnityEngine;
[System.Serializable]
public class NPCState
{
    public NPCStateManager Actor;
    public Actions[] actions;
    public Transform[] ActionPosition;
    public bool repeatLastState;
}
public class NPCActionTrigger : MonoBehaviour
{

    public NPCState state;
    private void OnEnable()
    {
        Init();
    }
    void Init()
    {
        if (!state.Actor)
        {
            Debug.LogError("There is NPC Manager Attached");
            return;
        }
        state.Actor.AnimationState(state);
    }
    public void TriggerAction()
    {
        if (!state.Actor)
        {
            Debug.LogError("There is NPC Manager Attached");
            return;
        }
        state.Actor.ChangeState();
    }
    public void TriggerActionRepeat()
    {
        // Hands the state over again, as on enable, before asking for the change.
        Init();
        TriggerAction();
    }
    public void EndState()
    {
        if (!state.Actor)
        {
            Debug.LogError("There is NPC Manager Attached");
            return;
        }
        state.Actor.EndState();
    }
}
