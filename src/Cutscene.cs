/// <summary>
/// The index of a cutscene in TimelineManager.Custscens.
/// </summary>
public enum Cutscene
{
    Intro,
    Ending
}
