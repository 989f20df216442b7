/*
 * Extends CameraController with a world-space offset from the target that CameraManager rewrites
 * each frame. Its Interpolate body is empty, so LateUpdate moves nothing; the camera is placed
 * only when ForceChange snaps it to target position plus distance.
 */
using UnityEngine;

namespace MIVEFEN
{


	public class CameraPositionController : CameraController
	{
		public Vector3 distance;
		[HideInInspector]
		public Vector3 distanceDamping;

		
		public float scale;
		public float scale2;
		
		private float speedNormalized;
		private Vector3 targetPos = Vector3.zero;
		public float damp = 0.2f;
		

		void Awake(){

		}

		//--------------------------------------------------------------------------------------------------------
		public override void Interpolate()
		{
		}

		public void ForceChange()
		{
			// Adds the offset in world axes, ignoring the target's rotation.
			targetCamera.transform.position = new Vector3(target.position.x + distance.x, target.position.y +  distance.y, target.position.z +  distance.z);
		}

		private void LateUpdate()
		{
			Interpolate();
		}
    }
}
