using UnityEngine;

namespace MIVEFEN {
    public abstract class CameraController : MonoBehaviour {
        public Camera targetCamera;

        public Transform target; // The target the camera follows
        public Transform targetFast; // The target the camera follows faster than the main target

        /// <summary>
        /// The default does nothing. Subclasses override this to move the camera toward its
        /// targets.
        /// </summary>
        public virtual void Interpolate() {
        }
    }
}
