using UnityEngine;

public class Activity : MonoBehaviour
{
    /// <summary>
    /// Opens the alert in red with the action button set to restart the scene.
    /// </summary>
    public void ActivityFailed()
    {
        UIManager.Instance.Msg("Activity Failed", Color.red, false, UIManager.Instance.Restart);
    }
}
