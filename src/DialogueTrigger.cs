/*
 * Starts its configured dialogue through the shared DialogueManager when TriggerDialogue is
 * called.
 */
using UnityEngine;


public class DialogueTrigger : MonoBehaviour
{
    public Dialogue dialogue;

    public void TriggerDialogue()
    {
        DialogueManager.Instance.StartDialogue(dialogue);
    }
}
