/*
 * Shows a no-connection alert until the device reports internet reachability, then waits three
 * seconds and loads MainMenu while filling a progress bar; pausing the app quits it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class Splash : MonoBehaviour
{

    public GameObject Alert;
    private bool load;
    AsyncOperation operation;
    public GameObject Loading;
    public Image LoadingSlider;
    public TextMeshProUGUI LoadingText;
    // Start is called before the first frame update
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            StartCoroutine(LoadingScene("MainMenu"));
        }
        else
        {
            Alert.SetActive(true);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // LoadingScene sets the load flag before its first yield, so this check starts the
            // load only once, even when Start has already begun it.
            if (!load)
            {
                StartCoroutine(LoadingScene("MainMenu"));
            }
        }
        else
        {
            Alert.SetActive(true);
        }
    }

    IEnumerator LoadingScene(string scene)
    {
        load = true;
        Alert.SetActive(false);
        yield return new WaitForSeconds(3);
        Loading.SetActive(true);
        operation = SceneManager.LoadSceneAsync(scene);
        while (!operation.isDone)
        {
            // Async loading reports progress only up to 0.9 before activation, so dividing by 0.9
            // maps that to a full bar; 0.45 shows as 50%.
            float progress = Mathf.Clamp01(operation.progress / .9f);
            LoadingSlider.fillAmount = progress;
            LoadingText.text = (progress * 100).ToString("f0") + "%";
            yield return null;
        }
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Application.Quit();
        }
    }

    public void Quit()
    {
        Application.Quit();
    }
}
