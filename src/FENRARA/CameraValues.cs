/*
 * Shared tuning asset for CameraHandler that holds the pivot and camera offsets, follow and turn
 * speeds, turn smoothing time, and pitch limits in degrees.
 */
using UnityEngine;

namespace FENRARA
{
	[CreateAssetMenu(menuName = "Controller/CameraValues")]
	public class CameraValues : ScriptableObject
	{
		public float normalFov;
		public float normalX;
		public float normalY;
		public float crouchingY;
		public float normalZ;

		public float aimX;
		public float aimZ;

		public float turnSmoothing = 0.1f;
		public float moveSpeed = 8;
		public float aimSpeed = 25;

		public float speed_x = 8;
		public float speed_y = 8;

		public float minAngle = -35;
		public float maxAngle = 35;
	}
}
