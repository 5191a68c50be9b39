/*
 * Drives the gameplay HUD: an activity countdown, the completion reward, alert and help messages,
 * switching between on-foot and car controls, and async scene loads with a progress bar. Init must
 * run before ActivityComplete, since it caches SaveManager. Update watches connectivity and loads
 * the Splash scene once the device goes offline, and it ticks the countdown until Timeout is set.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{

    private static UIManager _Instance;

    [Header("<----- UI GamePlay ------>")]
    public CanvasGroup Controls;
    public GameObject ActivityCompletePanel;
    public GameObject AlertPanel;
    public GameObject Loading;
    public GameObject infoPanel;

    public Slider LoadingSlider;

    [Header("<----- UI Text ------>")]
    public TextMeshProUGUI ActivityCompleteCashTxt;
    public TextMeshProUGUI ActivityTimeTxt;
    public TextMeshProUGUI TimerTxt;
    public TextMeshProUGUI Pricetxt;
    public TextMeshProUGUI AlertMsgText;
    public TextMeshProUGUI LoadingText;
    public TextMeshProUGUI infoText;

    [Header("<----- UI Button ------>")]
    public Button AlertPanelActionButton;

    [Header("<----- ActionSprites ------> Note First index is Default")]
    public Sprite[] ActionButtonSprite;

    [Header("<-------PlayerHealth------->")]
    public GameObject[] HealthImages;

    [Header("<----- Controls ------>")]
    public GameObject[] PlayerControls;
    [Header("<----- Controls ------>")]
    public GameObject[] CarControls;

    [Header("<---TimeForActivityComplete--->")]
    public float TimeForActivityComplete = 240;

    public string Rate;
    [HideInInspector] public int count = 0;
    Animator Healthanim;
    public bool Timeout;

    SaveManager saveManager;
    AsyncOperation operation;
    public static UIManager Instance { get { return _Instance; } }

    bool load;
    private void Awake()
    {
        if (!_Instance) _Instance = this;
    }

    private void Update()
    {
        // LoadingScene sets load before its first yield, so losing the connection starts only one
        // Splash load.
        if (Application.internetReachability == NetworkReachability.NotReachable && !load)
        {
            StartCoroutine(LoadingScene("Splash"));
        }
        if (!Timeout) Timer();
    }


    public void Init()
    {
        saveManager = SaveManager.Instance;
        StartCoroutine(OffInfoPanel());
    }
    public void Timer()
    {
        // Shows minutes and seconds without zero padding, so 125 seconds reads 2:5.
        float minutes = Mathf.Floor(TimeForActivityComplete / 60);
        float seconds = Mathf.Floor(TimeForActivityComplete % 60);

        ActivityTimeTxt.text = "" + minutes + ":" + seconds;

        // Both parts floor to 0 once less than a second remains, for example at 0.5 seconds; this
        // fails the current activity and stops the countdown through Timeout.
        if (minutes == 0 && seconds == 0)
        {
            Timeout = true;
            ActivityManager.Instance.currentActivity.ActivityFailed();
            setMsg("Time's Up");
        }
        else
        {
            TimeForActivityComplete -= Time.deltaTime;
        }
    }
    public void ActivityComplete(int Cash)
    {
        ActivityCompletePanel.SetActive(true);
        ActivityCompleteCashTxt.text = "$" + Cash;
        // The reward is added to the saved balance.
        saveManager.Cash += Cash;
    }
    /// <summary>
    /// True shows only the car controls; false shows only the on-foot controls.
    /// </summary>
    public void Drive(bool isDrive)
    {
        for (int i = 0; i < PlayerControls.Length; i++)
        {
            PlayerControls[i].SetActive(!isDrive);
        }
        for (int i = 0; i < CarControls.Length; i++)
        {
            CarControls[i].SetActive(isDrive);
        }
    }

    public void RateUs()
    {
        PlayerPrefs.SetInt("RateUs", 1);
        Application.OpenURL(Rate);
    }


    public void Msg(string msg, Color textcolor, bool alert, UnityAction action)
    {
        AlertPanel.gameObject.SetActive(true);
        AlertMsgText.text = msg;
        AlertMsgText.color = textcolor;
        // The action button appears only for non-alert messages, and its listeners are replaced
        // only when an action is given, so a null action leaves the previous handler attached.
        AlertPanelActionButton.gameObject.SetActive(!alert);
        if (action != null)
        {
            AlertPanelActionButton.onClick.RemoveAllListeners();
            AlertPanelActionButton.onClick.AddListener(action);
        }
    }

    public void setMsg(string msg)
    {
        AlertMsgText.text = msg;
    }
    public void HelpSentence(Strings str)
    {
        infoPanel.SetActive(true);
        StartCoroutine(TypeSentence(str));
    }


    /// <summary>
    /// Types the help text one character per frame.
    /// </summary>
    IEnumerator TypeSentence(Strings str)
    {
        infoText.text = string.Empty;
        foreach (char letter in str.helpSentence.ToCharArray())
        {
            infoText.text += letter;
            yield return null;
        }
    }

    public void SceneLoad(string scene)
    {
        StartCoroutine(LoadingScene(scene));
    }

    /// <summary>
    /// Advances the saved activity index by one; it does not load a scene.
    /// </summary>
    public void next()
    {
        SaveManager.Instance.Activity++;
    }

    public void Restart()
    {
        // Reloads the active scene by name through the same loading screen.
        SceneLoad(SceneManager.GetActiveScene().name);
    }

    IEnumerator LoadingScene(string scene)
    {
        Loading.SetActive(true);
        load = true;
        operation = SceneManager.LoadSceneAsync(scene);
        while (!operation.isDone)
        {
            // Progress reaches 0.9 before scene activation, so it is rescaled to fill the slider;
            // a progress of 0.9 shows 100%.
            float progress = Mathf.Clamp01(operation.progress / .9f);
            LoadingSlider.value = progress;
            LoadingText.text = (progress * 100).ToString("f0") + "%";
            yield return null;
        }
    }

    public void showInfo(bool show)
    {
        // Sets the animator's Open and Close flags to opposite values.
        Animator anim = infoPanel.GetComponent<Animator>();

        anim.SetBool("Open", show);
        anim.SetBool("Close", !show);
    }
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Pausing quits the app only while the device is offline.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Application.Quit();
            }
        }
    }

    IEnumerator OffInfoPanel()
    {
        // Eight seconds after Init, the help panel closes unless its Close flag is already set.
        yield return new WaitForSeconds(8);
        Animator anim = infoPanel.GetComponent<Animator>();
        if (anim.GetBool("Close") == false)
        {
            anim.SetBool("Close", true);
        }
    }
}
