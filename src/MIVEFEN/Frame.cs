/*
 * Serializable camera framing preset that Unity can edit in the inspector. It holds rotation and
 * position targets, field of view, screen offsets, deadzones and damping values.
 */
using UnityEngine;
using DG.Tweening;

namespace MIVEFEN
{
    [System.Serializable]
    public struct Frame
    {
        public string name;
        public Transform rotationTarget;
        /// <summary>
        /// There are two position targets, one for normal movement and one for fast movement.
        /// </summary>
        public Transform positionTargetNormal;
        public Transform positionTargetFast;
        public float fov;
        public Vector3 center;
        public bool forceChangeRotation;
        public float xOffset;
        public float yOffset;
        public float xDeadzone;
        public float yDeadzone;
        public float rotationDamping;
        public Vector3 targetOffset;
        public float zRotation;
        public bool forceChangePosition;
        /// <summary>
        /// Distance and its damping are stored as Vector3 so that each axis can take its own value.
        /// </summary>
        public Vector3 distance;
        public Vector3 distanceDamping;
    }
}
