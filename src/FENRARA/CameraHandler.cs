/*
 * Third-person orbit camera that, each Update, turns the rig from input, places the pivot and
 * camera from the CameraValues asset, and then eases the rig toward its target. Yaw turns the root
 * transform and pitch turns the pivot, and the child camera's local rotation is reset to zero
 * every frame. On iOS and Android, drags on the right part of the screen turn the camera;
 * elsewhere, mouse motion with the middle button held does. A backward raycast from the pivot
 * pulls the camera in when geometry lies behind it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace FENRARA
{
	public class CameraHandler : MonoBehaviour
	{
		public CameraValues values;

		public Transform pivot;
		public Transform camTrans;

		public bool leftAim;

		float mouseX;
		float mouseY;

		float smoothX;
		float smoothY;
		float smoothXVelocity;
		float smoothYVelocity;

		float lookAngle;
		float tiltAngle;

		float delta;

        public Transform target;
		Transform mTransform;
		Camera cam;

		bool Mobile;
		static CameraHandler _instance;
		public static CameraHandler Instance
        {
            get
            {
				// On first access it searches the scene and caches the result; if none is found,
				// it logs an error and returns null.
				if(_instance == null)
                {
					_instance = FindObjectOfType<CameraHandler>();
                }
				if(_instance == null)
                {
					Debug.LogError("There is no camera handler in the scene");
                }
				return _instance;
            }
        }
		private void Start()
		{

			// Uses the target assigned in the Inspector, and Init reads target.transform, so this
			// target must be set.
			Init(target);
		}

		public void Init(Transform target)
		{
			cam = GetComponentInChildren<Camera>();
			mTransform = transform;
			this.target = target.transform;

			if (Application.platform == RuntimePlatform.IPhonePlayer ||Application.platform == RuntimePlatform.Android)
			{
				Mobile = true;
			}
			else
            {
				Mobile = false;
			}
		}

		private void Update()
        {
			HandleRotation();
			HandleMovement();

			float speed = values.moveSpeed;
			// A Lerp with t = moveSpeed × deltaTime closes a fraction of the gap each frame, for
			// example 8 × 0.016 ≈ 13%, which gives an eased follow rather than a fixed speed.
			Vector3 targetPos = Vector3.Lerp(mTransform.position, target.position
				, speed * Time.deltaTime);

			mTransform.position = targetPos;
			cam.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}

		private void FixedUpdate()
		{
		}

		void HandleMovement()
		{
			float targetX = values.normalX;
			float targetY = values.normalY;
			float targetZ = values.normalZ;
			float targetFov = values.normalFov;
			// The pivot height always takes crouchingY in place of normalY.
			targetY = values.crouchingY;

			// Left aim mirrors the sideways shoulder offset.
			if (leftAim)
				targetX = -targetX;

			Vector3 p = pivot.localPosition;
			p.x = targetX;
			p.y = targetY;
			pivot.localPosition = p;

			Vector3 c = camTrans.localPosition;
			float targetZPos = CameraCollision(targetZ);
			c.z = targetZPos;
			camTrans.localPosition = c;

		}


		float CameraCollision(float targetZ)
		{
			float targetZPos = targetZ;
			// The ray length equals the camera's configured distance behind the pivot.
			float dis = Mathf.Abs(targetZ);

			Vector3 origin = pivot.transform.position;
			Vector3 direction = -pivot.transform.forward;

			Debug.DrawRay(origin, direction * dis,Color.red);
			Ray ray = new Ray(origin, direction);

			RaycastHit hit;

			if (Physics.Raycast(ray, out hit,dis))
			{
				float distance = Vector3.Distance(hit.point, origin);
				// A hit at distance d puts the camera at -d/1.6; for example, a wall 4 units
				// behind gives z = -2.5, in front of the wall.
				targetZPos = -(distance / 1.6f);
			}

			return targetZPos;	
		}

		void HandleRotation()
		{
            if (Mobile)
            {
                if (Input.touchCount > 0)
                {
                    Touch[] myTouches = Input.touches;
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        // Prevent the finger from being included in the Joystix movement if it touches the UI
                        if (!EventSystem.current.IsPointerOverGameObject(myTouches[i].fingerId))
                        {
                            // Handle each touch's phase
                            switch (myTouches[i].phase)
                            {
                                case TouchPhase.Moved:
                                    // Only touches to the right of 40% of the screen width (width
                                    // / 2.5) turn the camera.
                                    if (myTouches[i].position.x > Screen.width / 2.5f)
                                    {
                                        mouseX = myTouches[i].deltaPosition.x * 0.1f;
                                        mouseY = myTouches[i].deltaPosition.y * 0.1f;
                                    }

                                    break;
                                case TouchPhase.Ended:
                                    // Only an ended touch zeroes the input, so the last moved
                                    // delta keeps turning the camera each frame while a finger
                                    // rests still.
                                    mouseX = 0;
                                    mouseY = 0;
                                    break;
                            }
                        }
                    }
                }

            }
            else
            {
                if (Input.GetMouseButton(2))
                {
                    mouseX = Input.GetAxis("Mouse X");
                    mouseY = Input.GetAxis("Mouse Y");
                }
                else
                {
                    mouseX = 0;
                    mouseY = 0;
                }
            }

			// Smoothing applies only above 0.1 seconds, so the default value of exactly 0.1 uses
			// raw input.
			if (values.turnSmoothing > 0.1f)
            {
				smoothX = Mathf.SmoothDamp(smoothX, mouseX, ref smoothXVelocity, values.turnSmoothing);
				smoothY = Mathf.SmoothDamp(smoothY, mouseY, ref smoothYVelocity, values.turnSmoothing);
			}
            else
            {
				smoothX = mouseX;
				smoothY = mouseY;
			}
			float targetSpeedX = values.speed_x;
			float targetSpeedY = values.speed_y;

			lookAngle += (smoothX * targetSpeedX);
			mTransform.rotation = Quaternion.Euler(0, lookAngle, 0);

			tiltAngle -= (smoothY * targetSpeedY);
			// Pitch is clamped to minAngle..maxAngle, which is -35 to 35 degrees by default; yaw
			// has no limit.
			tiltAngle = Mathf.Clamp(tiltAngle, values.minAngle, values.maxAngle);
			pivot.transform.localRotation = Quaternion.Euler(tiltAngle, 0, 0);
		}

		public void ChangeCameraTarget(Transform newTarget)
        {
            target = newTarget;
        }
    }
}
