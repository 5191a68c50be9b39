/*
 * Drag-and-drop puzzle piece that follows the pointer while dragged and stops blocking raycasts,
 * so the drop zone beneath receives the drop. On release it returns to where the drag began. When
 * enabled, it registers itself as its Droper's target, and it sets PuzzleManager.Draging for the
 * length of a drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Dragger : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    PuzzleManager manager;

    private Vector2 OriginalPosition;
    private CanvasGroup canvasGroup;

    public Droper DropeZone;
    [HideInInspector]
    private Vector3 originalPos;
    private Vector3 defualtSize;
    public Transform originalParent;

    private void OnEnable()
    {
        DropeZone.SetTarget(this.gameObject);

    }


    public void init()
    {
        // Position and scale are both zero until Start records them, so a reset before Start is
        // skipped.
        if (defualtSize == Vector3.zero && originalPos == Vector3.zero)
            return;

        transform.position = originalPos;
        transform.localScale = defualtSize;
        if (canvasGroup)
        {
            canvasGroup.blocksRaycasts = true;
        }
    }

    void Start()
    {
        OriginalPosition = transform.position;
        canvasGroup = GetComponent<CanvasGroup>();
        originalPos = transform.position;
        defualtSize = transform.localScale;
        originalParent = transform.parent;
        manager = PuzzleManager.Instance;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {


        OriginalPosition = transform.position;
        canvasGroup.blocksRaycasts = false;
        manager.Draging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
        // Moving to the last sibling draws the piece above the other pieces in the same parent.
        transform.SetAsLastSibling();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        transform.position = OriginalPosition;
        manager.Draging = false;
        canvasGroup.blocksRaycasts = true;
    }
}
