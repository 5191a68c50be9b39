/*
 * Runs a picture puzzle. StartPuzzle shows one randomly chosen piece set from PuzzleContainer's
 * children with its preview sprite and resets that set's pieces. Each correct drop calls Result
 * and CorrectMatch, and when the solved count reaches TotalPuzzlePieces, OnComplete fires along
 * with the optional ConditionalTriggerEvents.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PuzzleManager : MonoBehaviour
{
    static PuzzleManager _Instance;
    public static PuzzleManager Instance { get => _Instance; }

    public GameObject PuzzleContainer;
    public Image ViewImage;
    public Sprite[] PreviewSprite; 
    public int TotalPuzzlePieces=9;
    public bool Draging;
    public UnityEvent OnComplete;
    public UnityEvent OnCorrect;
    ConditionalTriggerEvents OnCompleteAdditional;

    int solvedCount;
    private void Awake()
    {
        if (!_Instance)
        {
            _Instance = this;
        }
    }
    public void StartPuzzle()
    {
        gameObject.SetActive(true);
        solvedCount = 0;
        // One index picks both the child set and the PreviewSprite entry, so the sprites must be
        // in the same order as the children; the upper bound is exclusive.
        var puzzleSetIndex = Random.RandomRange(0, PuzzleContainer.transform.childCount);

        for (int  i = 0; i < PuzzleContainer.transform.childCount; i++)
        {
            PuzzleContainer.transform.GetChild(i).gameObject.SetActive(false);
        }
        PuzzleContainer.transform.GetChild(puzzleSetIndex).gameObject.SetActive(true);
        ViewImage.sprite = PreviewSprite[puzzleSetIndex];
        var puzzleSet = PuzzleContainer.transform.GetChild(puzzleSetIndex);

        for (int i = 0; i < puzzleSet.transform.childCount; i++)
        {
            var dragger = puzzleSet.transform.GetChild(i).transform.GetComponent<Dragger>();
            dragger.enabled = true;
            dragger.init();
        }
    }

    public void Result ()
    {
        solvedCount += 1;
        // Completion fires only on exact equality, so the chosen set's piece count must equal
        // TotalPuzzlePieces, which defaults to 9.
        if(solvedCount == TotalPuzzlePieces)
        {
            Complete();
        }
    }
    public void AddConditionalEvent(ConditionalTriggerEvents events)
    {
        OnCompleteAdditional = events;
    }

    public void RemoveConditionalEvent()
    {
        OnCompleteAdditional = null;
    }

    public void Complete()
    {
        print("puzzle Complete");
        OnComplete?.Invoke();
        if(OnCompleteAdditional)
        {
            OnCompleteAdditional.OnEvent();
        }
    }

    public void CorrectMatch()
    {
        OnCorrect?.Invoke();
    }

}
