/*
 * Plays a Dialogue: StartDialogue aims the camera at its Focus, opens the dialogue box and fills
 * three queues with its sentences, action codes and events, and DisplayNextSentence then takes one
 * step from them per call. Init must run first, because it creates the queues and caches
 * CameraManager. Sentences are typed one character per frame, and SkipDialogue closes the box and
 * fires every remaining event.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake becomes the shared instance, and later ones leave it unchanged.
    /// </summary>
    static DialogueManager _Instance;
    public static DialogueManager Instance { get => _Instance;}
    [Header("<---- UI---->")]
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;
    public Animator DialogueBoxAnimator;
     
    private Queue<string> sentences;
    private Queue<Actions> actions;
    private Queue<UnityEngine.Events.UnityEvent> events;
    private bool isDialoging;
     private Animator m_Animator;
    private UIManager UI;
    private CameraManager camera;

    private bool singleAction;
    private void Awake()
    {
        if(!_Instance)
        {
            _Instance = this;
        }
    }

    public void Init()
    {
        sentences = new Queue<string>();
        actions = new Queue<Actions>();
        events = new Queue<UnityEngine.Events.UnityEvent>();
        // StartDialogue only replaces the animator when the dialogue names an Actor, so without
        // Init between dialogues, an actorless dialogue keeps the previous actor.
        m_Animator = null;
        camera = CameraManager.Instance;
    }

    public void StartDialogue(Dialogue dialogue)
    {
        if(!dialogue.Focus)
        {
            Debug.LogError("There is No Focus For Dialogue");
            return;
        }
        camera.SetTarget(dialogue.Focus);

        if (dialogue.Actor)
            m_Animator = dialogue.Actor;
        singleAction = dialogue.singleAction;
        Dialoging(true);
        nameText.text = dialogue.name;
        sentences.Clear();
        actions.Clear();
        events.Clear();
        foreach (var sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }

        foreach (var action in dialogue.ActionAnimation)
        {
            actions.Enqueue(action);
        }

        foreach (var Event in dialogue.TriggerEvents)
        {
            events.Enqueue(Event);
        }

        DisplayNextSentence(false);
    }


    public void DisplayNextSentence(bool EventCall)
    {
        // When no sentence remains, the dialogue closes, but the pending event below still fires
        // before the return, so the last event runs on the closing call.
        if(sentences.Count == 0)
        {
            EndDialogue();
        }

        // Events are consumed only when EventCall is true, and StartDialogue's opening call passes
        // false, so event 1 fires when the reader advances past sentence 1.
        if (EventCall & events.Count != 0)
        {
            var nextEvent = events.Dequeue();
            nextEvent?.Invoke();
        }

        if (sentences.Count == 0)
            return;
        // Stopping coroutines cancels a half-typed sentence or a pending animation switch before
        // the next sentence starts.
        StopAllCoroutines();
        var sentence = sentences.Dequeue();
        StartCoroutine(TypeSentence(sentence));
        if (m_Animator == null)
            return;
        if(actions.Count == 0)
        {
            StartCoroutine(NextAnimation(0));
        }
        else
        {
            int action = (int)actions.Dequeue();
            StartCoroutine(NextAnimation(action));
       }
    }

    IEnumerator NextAnimation(int action)
    {
        // Returns early when the animator already plays this action. Otherwise it clears Action
        // for 0.1 s with root motion off, then sets Action again with the new ActionType, which
        // restarts the animation.
        if (m_Animator.GetBool("Action") && m_Animator.GetInteger("ActionType") == action)
            yield break;
        m_Animator.SetBool("Action", false);
        m_Animator.applyRootMotion = false;
        yield return new WaitForSeconds(0.1f);
        m_Animator.applyRootMotion = true;

        m_Animator.SetBool("Action", true);
        m_Animator.SetInteger("ActionType", action);
    }
    IEnumerator TypeSentence(string sentence)
    {
        dialogueText.text = string.Empty;
        foreach (var letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            yield return null;
        }
    }

    public void EndDialogue()
    {
        Dialoging(false);
    }

    public void SkipDialogue()
    {
        Dialoging(false);
        if (events.Count != 0)
        {
            do
            {
                var nextEvent = events.Dequeue();
                nextEvent?.Invoke();

            } while (events.Count != 0);
        }
    }

    private void Dialoging(bool IsDialoging)
    {
        isDialoging = IsDialoging;
        camera.Focus (IsDialoging);
        DialogueBoxAnimator.SetBool("IsOpen", IsDialoging);

        if (singleAction)
            return;

        if (m_Animator)
        {
            m_Animator.SetBool("Action", IsDialoging);
        }
    }
}
