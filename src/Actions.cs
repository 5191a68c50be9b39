/// <summary>
/// The animator's ActionType values; Idle (0) is the default action.
/// </summary>
public enum Actions
{
    Idle,
    Talk,
    Wave,
    Walk,
    Sit
}
