/// <summary>
/// Two platform kinds; DeskTop, the first, is the default value.
/// </summary>
public enum Device
{
    DeskTop,
    Mobile
}
