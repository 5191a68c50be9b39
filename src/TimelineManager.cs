/*
 * Switches the scene between gameplay and cutscene mode and plays Timeline assets through one
 * PlayableDirector. Init must run after GameManager and CameraManager are ready, since it reads
 * the player's TimelineHandler and the main camera and then puts everything in gameplay mode.
 * isTimeLine swaps cameras, object sets and UI visibility, and leaving cutscene mode fades the
 * Fade overlay out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using System.Linq;
using FENRARA;

public class TimelineManager : MonoBehaviour
{
    private static TimelineManager _Instance;

    public bool TimeLinePlaying;
    public Camera CutsceneCamera;

    public CanvasGroup Fade;
    public Button SkipButton;

    public PlayableDirector playableDirector;
    public List<TimelineAsset> Custscens;

    public Cutscene CurrentCutscene;

    public GameObject AllCutscenesAssets;
    public GameObject[] CutscenesShowObject;
    public GameObject[] CutscenesHideObjects;
    public CanvasGroup[] HideUIElement;

    public float SkipButtonDelay = 2.0f;

    TimelineHandler Player;
    CameraHandler MainCamera;
    public static TimelineManager Instance { get { return _Instance; } }
    private void Awake()
    {
        if (!_Instance) _Instance = this;
    }
    public void Init()
    {
        Player = GameManager.Instance.Player.GetComponent<TimelineHandler>();
        MainCamera = CameraManager.Instance.MainCamera;
        isTimeLine(false);
    }

    private void SetAllTimeLineAssets()
    {
        for (int i = 0; i < AllCutscenesAssets.transform.childCount; i++)
        {
            AllCutscenesAssets.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Cutscene mode hides the main camera, CutscenesHideObjects and the HideUIElement groups,
    /// which also stop blocking raycasts, and shows the cutscene camera and CutscenesShowObject;
    /// false reverses all of it.
    /// </summary>
    public void isTimeLine(bool status)
    {
        Player.IsTimeLine(status);
        MainCamera.gameObject.SetActive(!status);
        CutsceneCamera.gameObject.SetActive(status);
        for (int i = 0; i < CutscenesHideObjects.Length; i++)
        {
            CutscenesHideObjects[i].SetActive(!status);
        }
        for (int i = 0; i < CutscenesShowObject.Length; i++)
        {
            CutscenesShowObject[i].SetActive(status);
        }
        TimeLinePlaying = status;
        int alpha = 0;
        if (!status) alpha = 1;
        for (int i = 0; i < HideUIElement.Length; i++)
        {
            HideUIElement[i].alpha = alpha;
            HideUIElement[i].blocksRaycasts = !status;
        }
        if (!status)
        {
            StartCoroutine(Fading(0.0f));
        }
    }

    public void SkipButtonHadler(bool skiable)
    {
        SkipButton.gameObject.SetActive(skiable);
    }

    IEnumerator Fading(float alpha)
    {

        // Activates the overlay first, waiting one frame after each activation until it is active
        // in the hierarchy.
        while (!Fade.gameObject.activeInHierarchy)
        {
            Fade.gameObject.SetActive(true);
            yield return null;
        }
        // MoveTowards changes alpha by at most Time.deltaTime per frame, so going from 1 to 0
        // takes about one second.
        while (!Mathf.Approximately(Fade.alpha, alpha))
        {
            // sets alpha smoothly
            Fade.alpha = Mathf.MoveTowards(Fade.alpha, alpha, Time.deltaTime);
            yield return null;
        }
        Fade.alpha = alpha;
    }

    public void FadingAuto(float timer = 1.0f)
    {
        StartCoroutine(FadingInOut(timer));
    }
    IEnumerator FadingInOut(float timer = 1.0f)
    {
        while (!Fade.gameObject.activeInHierarchy)
        {
            Fade.gameObject.SetActive(true);
            yield return null;
        }
        // The overlay blocks clicks from here until it has fully faded out: about one second to
        // black, a hold of timer seconds, then about one second back.
        Fade.blocksRaycasts = true;
        while (!Mathf.Approximately(Fade.alpha, 1.0f))
        {
            // sets alpha smoothly
            Fade.alpha = Mathf.MoveTowards(Fade.alpha, 1.0f, Time.deltaTime);
            yield return null;
        }
        Fade.alpha = 1.0f;

        yield return new WaitForSeconds(timer);
        while (!Mathf.Approximately(Fade.alpha, 0.0f))
        {
            // sets alpha smoothly
            Fade.alpha = Mathf.MoveTowards(Fade.alpha, 0.0f, Time.deltaTime);
            yield return null;
        }
        Fade.blocksRaycasts = false;
        Fade.alpha = 0.0f;
    }

    public void PlayFromTimelines(Cutscene CurrentCutscene)
    {
        this.CurrentCutscene = CurrentCutscene;
        TimelineAsset curCutScene;
        // An index at or past the end of Custscens plays the last asset instead; with three
        // assets, cutscene 5 plays asset 2.
        if (Custscens.Count <= (int)CurrentCutscene) curCutScene = Custscens[Custscens.Count - 1];
        else curCutScene = Custscens[(int)CurrentCutscene];
        playableDirector.Play(curCutScene);
        // Listeners are cleared first so that repeated plays do not stack SkipCutscene calls on
        // the button.
        SkipButton.onClick.RemoveAllListeners();
        SkipButton.onClick.AddListener(SkipCutscene);
    }

    IEnumerator skipButtonDelay()
    {
        yield return new WaitForSeconds(SkipButtonDelay);
        SkipButton.gameObject.SetActive(true);
    }
    public void PlayFromTimelines(int index)
    {
        TimelineAsset curCutScene;
        if (Custscens.Count <= index) curCutScene = Custscens[Custscens.Count - 1];
        else curCutScene = Custscens[index];
        playableDirector.Play(curCutScene);
        SkipButton.onClick.RemoveAllListeners();
        SkipButton.onClick.AddListener(SkipCutscene);
    }
    public void SkipCutscene()
    {
        // Jumps to 0.1 seconds before the end rather than stopping, so the director still plays
        // out the final moment.
        playableDirector.time = playableDirector.duration - 0.1f;
    }
}
