using UnityEngine;

/// <summary>
/// Help text typed out by UIManager.HelpSentence.
/// </summary>
[CreateAssetMenu(menuName = "Settings/Strings")]
public class Strings : ScriptableObject
{
    [TextArea(3, 10)]
    public string helpSentence;
}
