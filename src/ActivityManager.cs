using UnityEngine;

public class ActivityManager : MonoBehaviour
{
    static ActivityManager _Instance;
    public static ActivityManager Instance { get => _Instance; }

    public Activity[] Activities;
    public Activity currentActivity;

    private void Awake()
    {
        if (!_Instance)
        {
            _Instance = this;
        }
    }

    /// <summary>
    /// Picks the saved activity; an index past the end keeps the last one. Only the current
    /// activity's object stays active.
    /// </summary>
    public void Init()
    {
        int index = SaveManager.Instance.Activity;
        if (Activities.Length <= index) index = Activities.Length - 1;
        for (int i = 0; i < Activities.Length; i++)
        {
            Activities[i].gameObject.SetActive(i == index);
        }
        currentActivity = Activities[index];
    }
}
