using System;
using UnityEngine;

public class OrbitCamera : PivotBasedRigCamera
{
    [SerializeField] private float m_MoveSpeed = 1f;
    [Range(0f, 10f)] [SerializeField] private float m_TurnSpeed = 1.5f;
    [SerializeField] private float m_TurnSmoothing = 0.0f;
    [SerializeField] private float m_TiltMax = 75f;
    [SerializeField] private float m_TiltMin = 45f;
    [SerializeField] private bool m_LockCursor = false;
    [SerializeField] private bool m_VerticalAutoReturn = false;
    public float PlayerLockSpeed = 2f;

    private float m_LookAngle;
    private float m_TiltAngle;

    private const float k_LookDistance = 100f;
    private Vector3 m_PivotEulers;
    private Quaternion m_PivotTargetRot;
    private Quaternion m_TransformTargetRot;
    private Quaternion PlayerOffset = new Quaternion(0, 0, 0, 1);
    private float x;
    private float y;
    public bool Mobile;

    public bool PlayerLock;
    public bool focus;
    public Transform focusTarget;
    public float xRotationAnglePivot;
    public float xRotationAngleCam;
    public float Distance;
    public float Height;
    public float Side;

    protected override void Awake()
    {
        base.Awake();
        Cursor.lockState = m_LockCursor ? CursorLockMode.Locked : CursorLockMode.None;//cursor
        Cursor.visible = !m_LockCursor;
    }
    private void OnEnable()
    {
        m_PivotEulers = m_Pivot.rotation.eulerAngles;

        m_PivotTargetRot = m_Pivot.transform.localRotation;
        m_TransformTargetRot = transform.localRotation;
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            Mobile = true;
        }
        else
        {
            Mobile = false;
        }
    }
    protected void Update()
    {
        HandleRotationMovement();

        if (m_LockCursor && Input.GetMouseButtonUp(0))
        {
            Cursor.lockState = m_LockCursor ? CursorLockMode.Locked : CursorLockMode.None;//cursor
            Cursor.visible = !m_LockCursor;
        }
    }
    private void OnDisable()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    protected override void FollowTarget(float deltaTime)
    {
        if (m_Target == null) return;
        // Move the rig towards target position.
        transform.position = Vector3.Lerp(transform.position, m_Target.position, deltaTime * m_MoveSpeed);
        m_Cam.localPosition = Vector3.Lerp(m_Cam.localPosition,new Vector3(Side,- Height, -Distance),deltaTime* m_MoveSpeed);
    }

    private void HandleRotationMovement()
    {
#if (!UNITY_PS4) || CROSS_PLATFORM_INPUT || UNITY_EDITOR
        if (Time.timeScale < float.Epsilon)
            return;
#endif

        if (focus==false)
        {
            // Adjust the look angle by an amount proportional to the turn speed and horizontal input.
            m_LookAngle += x * m_TurnSpeed;
        }
        else
        {
            m_LookAngle = transform.localEulerAngles.y;
        }
      
        // Rotate the rig (the root object) around Y axis only:
        m_TransformTargetRot = Quaternion.Euler(xRotationAnglePivot, m_LookAngle, 0f);

        m_Cam.transform.localRotation = Quaternion.Slerp(m_Cam.transform.localRotation, Quaternion.Euler(xRotationAngleCam, 0, 0),Time.deltaTime* (m_MoveSpeed+10));

            if (focus && focusTarget != null)
            {
                var focusRot = Quaternion.LookRotation(focusTarget.transform.position - transform.position);

                transform.rotation = Quaternion.Slerp(transform.rotation, focusRot, PlayerLockSpeed * Time.deltaTime);

                transform.GetChild(0).transform.localRotation = Quaternion.Euler(new Vector3(xRotationAnglePivot, 0, 0));
                if (PlayerLock == true)
                {
                    var target = transform.rotation;

                    target.x = 0;
                    target.z = 0;
                    Target.transform.rotation = target;
                }
                return;
            }
            else
            {
                if (PlayerLock == true)
                {
                    var target = transform.rotation;

                    target.x = 0;
                    target.z = 0;

                    Target.transform.rotation = Quaternion.Slerp(Target.transform.rotation, target * PlayerOffset, Time.deltaTime * PlayerLockSpeed);
                }

                if (Mobile== true)
                {
                    if (Input.touchCount > 0)
                    {
                        Touch[] myTouches = Input.touches;
                        for (int i = 0; i < Input.touchCount; i++)
                        {
                            // Prevent the finger from being included in the Joystix movement if it touches the UI
                            if (!UnityEngine.EventSystems. EventSystem.current.IsPointerOverGameObject(myTouches[i].fingerId))
                            {
                                // Handle each touch's phase
                                switch (myTouches[i].phase)
                                {
                                    case TouchPhase.Moved:
                                        if (myTouches[i].position.x > Screen.width /2.5f)
                                        {
                                            x = myTouches[i].deltaPosition.x * 0.1f;
                                            y = myTouches[i].deltaPosition.y * 0.1f;
                                        }

                                        break;
                                    case TouchPhase.Ended:
                                        x = 0f;
                                        y = 0f;
                                        break;
                                }
                            }
                        }
                    }
 
                }
                else
                {
                if(Input.GetMouseButton(2))
                {
                    x = Input.GetAxis("Mouse X");
                    y = Input.GetAxis("Mouse Y");
                }
                else
                {
                    x = 0;
                    y = 0;
                }
                }
                // allow the user to control camera pitch if desired (mouse turned off)
                if (m_VerticalAutoReturn)
                {
                    // tilt input is used to set target pitch
                    m_TiltAngle = y > 0 ? Mathf.Lerp(0, -m_TiltMin, y) : Mathf.Lerp(0, m_TiltMax, -y);
                }
                else
                {
                    // tilt input modifies pitch
                    m_TiltAngle -= y * m_TurnSpeed;
                    // keep value within bounds
                    m_TiltAngle = Mathf.Clamp(m_TiltAngle, -m_TiltMin, m_TiltMax);
                }

                // Tilt input around X is applied to the pivot (the child of this object)
                m_PivotTargetRot = Quaternion.Euler(m_TiltAngle, m_PivotEulers.y, m_PivotEulers.z);
            }


        if (m_TurnSmoothing > 0f)
        {
            m_Pivot.localRotation = Quaternion.Slerp(m_Pivot.localRotation, m_PivotTargetRot,m_TurnSmoothing * Time.deltaTime);
            transform.localRotation = Quaternion.Slerp(transform.localRotation, m_TransformTargetRot, m_TurnSmoothing * Time.deltaTime);
        }
        else
        {
#if !MOBILE_INPUT
            m_Pivot.localRotation = m_PivotTargetRot;
            transform.localRotation = m_TransformTargetRot;
#endif
        }
    }
}
