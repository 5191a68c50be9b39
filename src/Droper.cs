/*
 * Drop zone for one puzzle piece. While a piece is dragged over it, it shows a child glow image,
 * white for its own target and red for any other piece. It accepts only its target, snaps that
 * piece into place, disables its dragging and reports the match to PuzzleManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class Droper : MonoBehaviour, IDropHandler, IPointerEnterHandler,IPointerExitHandler
{

    PuzzleManager manager;
    GameObject target;
    Image glow;
    void Start()
    {
        // The first child must hold an Image, which serves as both the highlight and the snap
        // anchor.
        glow =  transform.GetChild(0).GetComponent<Image>(); 
        glow.gameObject.SetActive(false);

        manager = PuzzleManager.Instance;
    }
    public void OnDrop(PointerEventData eventData)
    {
        if (target && eventData.pointerDrag.gameObject)
        {
            if (target == eventData.pointerDrag.gameObject)
            {
                var dragger = eventData.pointerDrag.gameObject.GetComponent<Dragger>();
                RectTransform rectTransform = dragger.GetComponent<RectTransform>();

                // Briefly parenting the piece to the glow and zeroing its anchored position aligns
                // it with the slot. It keeps that world placement when it returns to its original
                // parent.
                rectTransform.SetParent(glow.transform);
                rectTransform.anchoredPosition = Vector2.zero;
                rectTransform.rotation = Quaternion.Euler(Vector3.zero);
                rectTransform.localScale = new Vector3(1, 1, 1);
                rectTransform.SetParent(dragger.originalParent);
               
                glow.gameObject.SetActive(false);
                target = null;
                dragger.enabled = false;
                manager.Draging = false;
                // Result adds this piece to the solved count and may complete the puzzle before
                // OnCorrect fires.
                manager.Result();
                manager.CorrectMatch();
               




            }
        }

    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        if ( !manager.Draging)
            return;
        if (!eventData.dragging && target == null || eventData.pointerDrag.gameObject == null)
        {
            return;
        }
        glow.gameObject.SetActive(true);
        if (eventData.pointerDrag.gameObject == target)
        {
            glow.color = Color.white;
        }
        else
        {
            glow.color = Color.red;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {

        if (!manager.Draging)
            return;
        if (!eventData.dragging & target==null ||( eventData.pointerDrag.gameObject ==null))
        {
            return;
        }
        glow.gameObject.SetActive(false);
    }
    public void SetTarget(GameObject obj)
    {
        target = obj;

    }
}
