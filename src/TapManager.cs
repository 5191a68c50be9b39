/*
 * Turns a fresh mouse click or touch into a screen position and passes it to a caller's callback,
 * ignoring touches over UI. Init must run first to choose desktop or mobile handling, and callers
 * such as WardrobeManager call Tap every frame to poll.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class TapManager : MonoBehaviour
{
    private static TapManager _Instance;
    private Device CurrentDevices;
    public static TapManager Instance { get { return _Instance; } }
    private void Awake()
    {
        if (!_Instance) _Instance = this;
    }

    public void Init()
    {
        CheckDevice();
    }

    private void CheckDevice()
    {
        // Only the Windows editor counts as desktop; any platform not listed leaves CurrentDevices
        // unchanged.
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
                CurrentDevices = Device.DeskTop;
                break;
            case RuntimePlatform.Android:
                CurrentDevices = Device.Mobile;
                break;
            case RuntimePlatform.IPhonePlayer:
                CurrentDevices = Device.Mobile;
                break;
            default:
                break;
        }
    }

    public void Tap(UnityAction<Vector3> action)
    {
        switch (CurrentDevices)
        {
            case Device.DeskTop:
                DesktopTap(action);
                break;
            case Device.Mobile:
                MobileTap(action);
                break;
            default:
                break;
        }
    }

    private void MobileTap(UnityAction<Vector3> action)
    {
        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < Input.touchCount; i++)
            {
                // Touches over a UI element are skipped, and only a touch in its Began phase
                // triggers the callback, once per finger.
                if (!EventSystem.current.IsPointerOverGameObject(touches[i].fingerId))
                {
                    switch (touches[i].phase)
                    {
                        case TouchPhase.Began:
                            // The touch's 2D position becomes a Vector3 with z set to 0.
                            action(Input.GetTouch(i).position);
                            break;
                        case TouchPhase.Moved:
                            break;
                        case TouchPhase.Ended:
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    private void DesktopTap(UnityAction<Vector3> action)
    {
        // Fires only on the frame the left mouse button goes down, not while it is held.
        if (Input.GetMouseButtonDown(0))
        {
            action(Input.mousePosition);
        }
    }
}
