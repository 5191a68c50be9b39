using UnityEngine;

/// <summary>
/// On the player: takes it out of the scene while a cutscene plays.
/// </summary>
public class TimelineHandler : MonoBehaviour
{
    public void IsTimeLine(bool status)
    {
        gameObject.SetActive(!status);
    }
}
