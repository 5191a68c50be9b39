using UnityEngine;

/// <summary>
/// The gameplay scene's start: runs every manager's Init once all of them are awake.
/// </summary>
public class GameManager : MonoBehaviour
{
    static GameManager _Instance;
    public static GameManager Instance { get => _Instance; }

    public GameObject Player;

    private void Awake()
    {
        if (!_Instance)
        {
            _Instance = this;
        }
    }

    void Start()
    {
        // TapManager first, since WardrobeManager taps through it.
        TapManager.Instance.Init();
        DialogueManager.Instance.Init();
        UIManager.Instance.Init();
        WardrobeManager.Instance.Init();
        TimelineManager.Instance.Init();
        ActivityManager.Instance.Init();
    }
}
