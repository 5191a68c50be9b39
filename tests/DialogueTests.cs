/*
 * Plays a scripted dialogue from the Gameplay scene's trigger and checks the dialogue box, the
 * typed text, the orbit rig's focus and the events tied to each sentence. BoxOpen reads the box
 * animator's "IsOpen" flag, so the open state is observed the way the UI animates it. One test
 * types a sentence, one advances through every sentence, one skips the dialogue and one removes
 * the focus. The events are observed through the dog's shouldRun flag and the info text.
 */
using UnityEngine;
using Xunit;

public class DialogueTests : GameTest
{
    readonly DialogueTrigger trigger;
    readonly DialogueManager dialogues;

    public DialogueTests()
    {
        Load("Gameplay");
        trigger = Object.FindObjectOfType<DialogueTrigger>();
        dialogues = DialogueManager.Instance;
    }

    /// <summary>
    /// The box counts as open only while its animator flag is set, not while its object is active.
    /// </summary>
    bool BoxOpen => dialogues.DialogueBoxAnimator.GetBool("IsOpen");

    [Fact]
    public void A_trigger_opens_the_box_focuses_the_orbit_rig_types_the_sentence_and_plays_the_action()
    {
        var orbit = CameraManager.Instance.orbitCamera;
        // TriggerDialogue works in one call: it opens the box, fills the name and aims the orbit
        // rig at the dialogue's Focus before any frame runs.
        trigger.TriggerDialogue();
        Assert.True(BoxOpen);
        Assert.Equal("Shopkeeper", dialogues.nameText.text);
        Assert.True(orbit.focus);
        Assert.Same(trigger.dialogue.Focus, orbit.focusTarget);

        string sentence = trigger.dialogue.sentences[0];
        // Typing shows the first character at once and adds one more character each frame.
        Assert.Equal(sentence.Substring(0, 1), dialogues.dialogueText.text);
        Engine.Step();
        Assert.Equal(sentence.Substring(0, 2), dialogues.dialogueText.text);

        // After a further second the sentence is complete and the actor's Talk action has started.
        Engine.Run(1);
        Assert.Equal(sentence, dialogues.dialogueText.text);
        Assert.True(trigger.dialogue.Actor.GetBool("Action"));
        Assert.Equal((int)Actions.Talk, trigger.dialogue.Actor.GetInteger("ActionType"));
        // The shopkeeper stands to the rig's left, so the rig has turned left toward it.
        Assert.True(orbit.transform.forward.x < -0.3f);
    }

    [Fact]
    public void Each_advance_fires_one_event_and_the_last_advance_closes_the_box()
    {
        var dog = Object.FindObjectOfType<runAndEat>();
        var info = UIManager.Instance.infoText;
        trigger.TriggerDialogue();
        // Opening the dialogue alone fires no event.
        Assert.False(dog.shouldRun);

        // Each advance fires the event of the sentence being left: the first sets shouldRun, and
        // the second writes "T" to the info text.
        dialogues.DisplayNextSentence(true);
        Assert.True(dog.shouldRun);
        Assert.Equal("", info.text);
        Assert.Equal(trigger.dialogue.sentences[1].Substring(0, 1), dialogues.dialogueText.text);

        dialogues.DisplayNextSentence(true);
        Assert.Equal("T", info.text);
        Assert.True(BoxOpen);

        // Three advances close the box, so this dialogue has three sentences; closing also
        // releases the orbit rig's focus.
        dialogues.DisplayNextSentence(true);
        Assert.False(BoxOpen);
        Assert.False(CameraManager.Instance.orbitCamera.focus);
    }

    [Fact]
    public void Skipping_closes_the_box_and_fires_every_remaining_event()
    {
        trigger.TriggerDialogue();
        // Skipping fires every event that the advances would have fired, here both the run flag
        // and the "T" text.
        dialogues.SkipDialogue();
        Assert.False(BoxOpen);
        Assert.True(Object.FindObjectOfType<runAndEat>().shouldRun);
        Assert.Equal("T", UIManager.Instance.infoText.text);
    }

    [Fact]
    public void A_dialogue_without_a_focus_is_refused()
    {
        // With no Focus, the trigger only logs an error, and the box and name text stay untouched.
        trigger.dialogue.Focus = null;
        trigger.TriggerDialogue();
        Assert.Contains("There is No Focus For Dialogue", Log);
        Assert.False(BoxOpen);
        Assert.Equal("", dialogues.nameText.text);
    }
}
