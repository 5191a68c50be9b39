/*
 * Serializable data for one dialogue: speaker name, optional actor animator, camera focus,
 * per-sentence action codes, follow-up events and the sentence texts.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Dialogue
{
    public string name;
    public Animator Actor;
    public Transform Focus;
    public bool singleAction;
    public Actions[] ActionAnimation;
    [Header("<-----Note these Event Called After The Current Dialgue")]
    public UnityEvent[] TriggerEvents;
    [TextArea(3, 10)]
    public string[] sentences;
}
