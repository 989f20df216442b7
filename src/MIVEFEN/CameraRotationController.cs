/*
 * Turns the camera so the target, plus targetOffset, stays near a chosen point on screen, handling
 * the horizontal and vertical axes separately each LateUpdate. Interpolate projects the target to
 * screen space and measures how far it sits from center; past the outer deadzone band the camera
 * snaps at once, while between xOffset/yOffset and the deadzone it turns smoothly with
 * rotationDamping. The target is projected again between the horizontal and vertical passes
 * because the first pass may already have turned the camera. Screen size is captured once in
 * Start, and CameraManager writes the offsets, deadzones, damping and roll from the active frame.
 */
using UnityEngine;

namespace MIVEFEN
{


	public class CameraRotationController : CameraController
	{

		/// <summary>
		/// Measured once in Start, so later resolution changes are not picked up.
		/// </summary>
		private Vector3 screenSize;

		private Vector3 screenCenter;

		public bool showField = false;

		[HideInInspector]
		public Vector3 center;

		[HideInInspector]
		public float xOffset;
		[HideInInspector]
		public float yOffset;


		[HideInInspector]
		public float xDeadzone;
		[HideInInspector]
		public float yDeadzone;

		[HideInInspector]
		public float rotationDamping;



		public float zRotation = 0f;
		public Vector3 targetOffset;

		//--------------------------------------------------------------------------------------------------------
		private void InterpolateRotation(Vector3 targetPosition, bool force = false)
		{
			Vector3 targetDirection = targetPosition - targetCamera.transform.position;
			targetDirection.Normalize();
			Quaternion targetRotation = Quaternion.LookRotation(targetDirection);

			// Snapping is used for deadzone corrections and whenever damping is zero.
			if (force || rotationDamping == 0f)
			{
				targetCamera.transform.rotation = targetRotation;
			}
			else
			{
				// The Slerp factor is damping times smoothed frame time, e.g. 5 × 0.016 = 0.08,
				// covering 8% of the remaining angle per frame; it is zero while TimeSmoother is
				// stopped.
				targetCamera.transform.rotation = Quaternion.Slerp(targetCamera.transform.rotation, targetRotation, rotationDamping * TimeSmoother.instance.SmoothDeltaTime());
			}

			// Roll is overwritten after every rotation, so the camera always uses zRotation rather
			// than the roll LookRotation produced.
			Vector3 euler = targetCamera.transform.localEulerAngles;
			euler.z = zRotation;

			targetCamera.transform.localEulerAngles = euler;
		}

		//--------------------------------------------------------------------------------------------------------
		private void InterpolateX(Vector3 targetScreenPosition, Vector3 positionOffset)
		{
			// Set when the deadzone branch has snapped, so the damped branch does not run in the
			// same pass.
			bool noFirstCheck = false;

			// A positive offset means the target lies to the left of the center point; with
			// xDeadzone 0.2 on a 1000 px width this triggers beyond 200 px.
			if (positionOffset.x > xDeadzone * screenSize.x)
			{
				Vector3 screenOffset = screenCenter - Vector3.Scale(center, screenSize);
				// Shifts the look point by half the deadzone plus the gap between the screen's
				// middle and the center point, and puts it on the horizontal midline so this pass
				// only changes the horizontal aim.
				targetScreenPosition.x += xDeadzone * 0.5f * screenSize.x + screenOffset.x;
				targetScreenPosition.y = Screen.height * 0.5f;
				// The z component still holds the depth from WorldToScreenPoint, so the converted
				// point lies at the target's distance from the camera.
				InterpolateRotation(targetCamera.ScreenToWorldPoint(targetScreenPosition), true);

				noFirstCheck = true;
			}
			else if (positionOffset.x < -xDeadzone * screenSize.x)
			{
				Vector3 screenOffset = screenCenter - Vector3.Scale(center, screenSize);
				targetScreenPosition.x -= xDeadzone * 0.5f * screenSize.x - screenOffset.x;
				targetScreenPosition.y = Screen.height * 0.5f;
				InterpolateRotation(targetCamera.ScreenToWorldPoint(targetScreenPosition), true);

				noFirstCheck = true;
			}

			if (!noFirstCheck)
			{
				// Smaller band: the look point is shifted by the full xOffset and reached with
				// damped rotation rather than a snap.
				if (positionOffset.x > xOffset * screenSize.x)
				{
					Vector3 screenOffset = screenCenter - Vector3.Scale(center, screenSize);
					targetScreenPosition.x += xOffset * screenSize.x + screenOffset.x;
					targetScreenPosition.y = Screen.height * 0.5f;
					InterpolateRotation(targetCamera.ScreenToWorldPoint(targetScreenPosition));
				}
				else if (positionOffset.x < -xOffset * screenSize.x)
				{
					Vector3 screenOffset = screenCenter - Vector3.Scale(center, screenSize);
					targetScreenPosition.x -= xOffset * screenSize.x - screenOffset.x;
					targetScreenPosition.y = Screen.height * 0.5f;
					InterpolateRotation(targetCamera.ScreenToWorldPoint(targetScreenPosition));
				}
			}
		}

		//--------------------------------------------------------------------------------------------------------
		private void InterpolateY(Vector3 targetScreenPosition, Vector3 positionOffset)
		{
			// Mirrors InterpolateX on the vertical axis, keeping the look point on the vertical
			// midline instead.
			bool noFirstCheck = false;

			if (positionOffset.y > yDeadzone * screenSize.y)
			{
				Vector3 screenOffset = screenCenter - Vector3.Scale(center, screenSize);
				targetScreenPosition.x = Screen.width * 0.5f;
				targetScreenPosition.y += yDeadzone * 0.5f * screenSize.y + screenOffset.y; 
				InterpolateRotation(targetCamera.ScreenToWorldPoint(targetScreenPosition), true);

				noFirstCheck = true;
			}
			else if (positionOffset.y < -yDeadzone * screenSize.y)
			{
				Vector3 screenOffset = screenCenter - Vector3.Scale(center, screenSize);
				targetScreenPosition.x = Screen.width * 0.5f;
				targetScreenPosition.y -= yDeadzone * 0.5f * screenSize.y - screenOffset.y;
				InterpolateRotation(targetCamera.ScreenToWorldPoint(targetScreenPosition), true);
				noFirstCheck = true;
			}

			if (!noFirstCheck)
			{
				if (positionOffset.y > yOffset * screenSize.y)
				{
					Vector3 screenOffset = screenCenter - Vector3.Scale(center, screenSize);
					targetScreenPosition.x = Screen.width * 0.5f;
					targetScreenPosition.y += yOffset * screenSize.y + screenOffset.y;
					InterpolateRotation(targetCamera.ScreenToWorldPoint(targetScreenPosition));
				}
				else if (positionOffset.y < -yOffset * screenSize.y)
				{
					Vector3 screenOffset = screenCenter - Vector3.Scale(center, screenSize);
					targetScreenPosition.x = Screen.width * 0.5f;
					targetScreenPosition.y -= yOffset * screenSize.y - screenOffset.y;
					InterpolateRotation(targetCamera.ScreenToWorldPoint(targetScreenPosition));
				}
			}
		}

		//--------------------------------------------------------------------------------------------------------
		public override void Interpolate()
		{
			Vector3 lastTargetPosition = target.position + targetOffset;
			Vector3 targetScreenPosition = targetCamera.WorldToScreenPoint(lastTargetPosition);

			Vector3 positionOffset = Vector3.Scale(center, screenSize) - targetScreenPosition;
			InterpolateX(targetScreenPosition, positionOffset);
			
			// Projected again because InterpolateX may have rotated the camera, changing where the
			// target appears.
			targetScreenPosition = targetCamera.WorldToScreenPoint(lastTargetPosition);
			positionOffset = Vector3.Scale(center, screenSize) - targetScreenPosition;
			InterpolateY(targetScreenPosition, positionOffset);
		}
		//--------------------------------------------------------------------------------------------------------
		public void ForceChange()
		{
			// Looks straight at the target point without the center or offset logic and without
			// reapplying zRotation.
			Vector3 targetDirection = target.position + targetOffset - targetCamera.transform.position;
			targetDirection.Normalize();
			Quaternion targetRotation = Quaternion.LookRotation(targetDirection);

			targetCamera.transform.rotation = targetRotation;
		}
		//--------------------------------------------------------------------------------------------------------
		private void Start()
		{
			screenSize = new Vector3(Screen.width, Screen.height, 0f);
			screenCenter = screenSize * 0.5f;
		}

		private void LateUpdate()
		{
			Interpolate();
		}
    }
}
