/*
 * While wardrobe selection is on, polls TapManager every frame and raycasts each tap from the
 * gameplay camera against WardrobeMask, changing the clothes of any Wardrobe it hits. Init must
 * run first to cache the camera and TapManager.
 */
using UnityEngine;

public class WardrobeManager : MonoBehaviour
{
    private static WardrobeManager _Instance;
    public static WardrobeManager Instance { get { return _Instance; } }
    public LayerMask WardrobeMask;
    Camera camera;
    TapManager TapManager;
    bool wardrobe;

    private void Awake()
    {
        if (!_Instance) _Instance = this;
    }
    private void Update()
    {
        if (!wardrobe) return;
        TapManager.Tap(SelectWarDrobe);
    }
    public void Init()
    {
        camera = CameraManager.Instance.GamePlayCamera;
        // global:: is needed because the field named TapManager hides the type name here.
        TapManager = global::TapManager.Instance;
    }

    public void WardrobeSelect(bool status)
    {
        wardrobe = status;
    }

    void SelectWarDrobe(Vector3 TapPosition)
    {
        Ray ray = camera.ScreenPointToRay(TapPosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, WardrobeMask))
        {
            Wardrobe _Wardrobe = hit.collider.GetComponent<Wardrobe>();
            if (!_Wardrobe) return;
            _Wardrobe.ChangeCloths();
        }
    }
}
