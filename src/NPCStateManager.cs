using UnityEngine;

/// <summary>
/// Plays an NPCState's actions one after another on the NPC's Animator, as DialogueManager plays an
/// action: the bool "Action" on and the int "ActionType" set to the action.
/// </summary>
public class NPCStateManager : MonoBehaviour
{
    NPCState state;
    int index;

    public void AnimationState(NPCState state)
    {
        this.state = state;
        index = 0;
        PlayAction();
    }

    /// <summary>
    /// Moves to the next action; past the last one the last keeps playing when repeatLastState is
    /// set, else the state ends.
    /// </summary>
    public void ChangeState()
    {
        if (index + 1 < state.actions.Length)
        {
            index++;
            PlayAction();
        }
        else if (!state.repeatLastState)
        {
            EndState();
        }
    }

    public void EndState()
    {
        GetComponent<Animator>().SetBool("Action", false);
    }

    void PlayAction()
    {
        if (index < state.ActionPosition.Length && state.ActionPosition[index])
        {
            transform.position = state.ActionPosition[index].position;
            transform.rotation = state.ActionPosition[index].rotation;
        }
        var animator = GetComponent<Animator>();
        animator.SetBool("Action", true);
        animator.SetInteger("ActionType", (int)state.actions[index]);
    }
}
