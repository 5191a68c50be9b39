using UnityEngine;

/// <summary>
/// The player's cash and activity index, kept in PlayerPrefs under "Cash" and "Activity".
/// </summary>
public class SaveManager : MonoBehaviour
{
    static SaveManager _Instance;
    public static SaveManager Instance { get => _Instance; }

    int cash;
    int activity;

    public int Cash
    {
        get => cash;
        set
        {
            cash = value;
            PlayerPrefs.SetInt("Cash", value);
        }
    }

    public int Activity
    {
        get => activity;
        set
        {
            activity = value;
            PlayerPrefs.SetInt("Activity", value);
        }
    }

    private void Awake()
    {
        if (!_Instance)
        {
            _Instance = this;
        }
        Init();
    }

    /// <summary>
    /// Reloads both values from PlayerPrefs, for when a key was written directly.
    /// </summary>
    public void Init()
    {
        cash = PlayerPrefs.GetInt("Cash");
        activity = PlayerPrefs.GetInt("Activity");
    }

    public bool HaveCash(int price)
    {
        return Cash >= price;
    }
}
