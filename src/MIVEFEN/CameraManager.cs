/*
 * Holds a list of camera Frames and pushes the active frame's targets, field of view, distance and
 * tuning values onto the position and rotation controllers. Start adapts every "MenuCamera"
 * frame's vertical target offset to the screen aspect, then applies frame 0. Each Update blends
 * the field of view toward maxFOV and pulls the camera's z distance in by zoffset, which
 * AddTapOffset drives negative and which relaxes back to zero using TimeSmoother's smoothed time.
 * Awake stores the static instance so other code can reach the manager.
 */
using UnityEngine;

namespace MIVEFEN
{
    public class CameraManager : MonoBehaviour {
        public static CameraManager instance;
        public CameraRotationController rotationController;
        public CameraPositionController positionController;

        public Transform carLight;

        /// <summary>
        /// Update reads frames[activeFrame] without a bounds check, so at least one frame must
        /// exist while this component updates.
        /// </summary>
        public Frame[] frames;

        private int activeFrame = 0;
        private float aspect;


        private void Awake()
        {
            instance = this;
        }

        // Use this for initialization
        void Start () {

            float minX = 0.5625f;
            float maxX = 0.75f;

            // Maps the aspect ratio onto 0..1 between 0.5625 and 0.75: a 1080x1920 screen gives
            // 0.5625, so 0, and a 1536x2048 screen gives 0.75, so 1.
            maxX = maxX - minX;
            aspect = (float)Screen.width / Screen.height;
            aspect = aspect - minX;
            aspect = aspect / maxX;

            // Mathf.Lerp clamps its factor, so aspects below 0.5625 stay at -0.42 and aspects
            // above 0.75 stay at -1.6; 0.65625 gives the midpoint -1.01.
            float yValue = Mathf.Lerp(-0.42f, -1.6f, aspect);



            for (int i = 0; i < frames.Length; i++)
            {
                // Every frame with this exact name is adjusted, not just the first.
                if (frames[i].name == "MenuCamera")
                {
                    Vector3 vTemp = frames[i].targetOffset;
                    vTemp.y = yValue;
                    frames[i].targetOffset = vTemp;

                }
            }

            // Without a track controller the inspector value of carLight is kept; with one, the
            // first real-time light is used.
            if (ModuleTrackController.instance)
            {
                carLight = ModuleTrackController.instance.realTimeLights[0].transform;
            }

            if (frames.Length > 0)
            {
                SetFrame(0);

            }

        }

        private void SetFrame(int index)
        {
            activeFrame = index;


            if (positionController != null)
            {
                positionController.target = frames[activeFrame].positionTargetNormal;
                positionController.targetFast = frames[activeFrame].positionTargetFast;

                positionController.targetCamera.fieldOfView = frames[activeFrame].fov;

                OverridePositionSettings(frames[activeFrame]);
            }

            if(rotationController != null)
            {
                // A frame with no rotation target keeps whatever target the rotation controller
                // already follows.
                if(frames[activeFrame].rotationTarget != null)
                    rotationController.target = frames[activeFrame].rotationTarget;
                rotationController.targetCamera.fieldOfView = frames[activeFrame].fov;

                OverrideRotationSettings(frames[activeFrame]);
            }
        }

        private void OverridePositionSettings(Frame frame)
        {
            positionController.distance = frame.distance;
            positionController.distanceDamping = frame.distanceDamping;
        }

        private void OverrideRotationSettings(Frame frame)
        {
            rotationController.xOffset = frame.xOffset;
            rotationController.yOffset = frame.yOffset;

            // Frame deadzones are stored as percentages; the rotation controller multiplies them
            // by screen size, so 20 becomes 0.2, one fifth of the screen.
            rotationController.xDeadzone = frame.xDeadzone * 0.01f;
            rotationController.yDeadzone = frame.yDeadzone * 0.01f;

            rotationController.rotationDamping = frame.rotationDamping;
            rotationController.targetOffset = frame.targetOffset;
            rotationController.zRotation = frame.zRotation;
        }

        /// <summary>
        /// Each matching name calls SetFrame, so with duplicate names the last match wins; an
        /// unknown name changes nothing.
        /// </summary>
        public void SetActiveFrame(string name)
        {
            for (int i = 0; i < frames.Length; i++)
            {
                if (frames[i].name == name)
                {
                    SetFrame(i);
                }
            }
        }

        public void SetActiveFrame(int index)
        {
            if (index < 0 || index >= frames.Length) return;
            SetFrame(index);
        }

        public void NextFrame()
        {
            // Wraps forward: from the last frame back to index 0.
            activeFrame++;
            if (activeFrame >= frames.Length) activeFrame = 0;

            SetFrame(activeFrame);
        }

        public void PrevFrame()
        {
            activeFrame--;
            // Wraps backward: from index 0 to the last frame.
            if (activeFrame < 0) activeFrame = frames.Length -1;

            SetFrame(activeFrame);
        }

        public int GetFrameCount()
        {
            return frames.Length;
        }

        public int GetActiveFrame()
        {
            return activeFrame;
        }


        float timeSinceTap;

        public float timeAfterTap;
        public float zoffset = 0f;
        public float zoffsetFacetor;
        public float zoffsetMax;
        public AnimationCurve zoffsetCurve;

        public float maxFOV;
        public AnimationCurve fovCurve;

        // Update is called once per frame
        void Update () {


            SetTapFOV();
  
            // While this skill is active the zoom is held at its deepest value every frame,
            // overriding the relaxation below.
            if (SkillsManager.GetSkillActive(SkillID.Skill_1) || SkillsManager.GetSkillAdActive(SkillID.Skill_1)){
                zoffset = -zoffsetMax;
            }

            Vector3 vTemp = positionController.distance;
            // Only z is replaced, with the frame's base depth plus the tap offset; x and y keep
            // what the controller already has.
            vTemp.z = frames[activeFrame].distance.z + zoffset;
            positionController.distance = vTemp;

            timeSinceTap += TimeSmoother.instance.SmoothDeltaTime();

            // Depth of the current offset as a fraction of the maximum: zoffsetMax 4 and zoffset
            // -2 give 0.5, which the curve turns into a speed factor.
            float timeNormalized = Mathf.Abs(zoffset) / zoffsetMax;
            float factor = zoffsetCurve.Evaluate(timeNormalized);

            // zoffset rises back toward zero at timeAfterTap times the curve factor per smoothed
            // second, and is clamped so it never turns positive.
            zoffset += TimeSmoother.instance.SmoothDeltaTime() * timeAfterTap * factor;
            if (zoffset > 0f)
            {
                zoffset = 0f;
            }

        }

        public void ResetTapTime()
        {
            timeSinceTap = 0f;
        }

        public void AddTapOffset()
        {
            // Each tap pushes the camera in by zoffsetFacetor, clamped at -zoffsetMax so repeated
            // taps cannot exceed the maximum.
            zoffset -= zoffsetFacetor;
            if (zoffset < -zoffsetMax) zoffset = -zoffsetMax;
        }

        private void SetTapFOV()
        {
            float timeNormalized = Mathf.Abs(zoffset) / zoffsetMax;
            float factor = fovCurve.Evaluate(timeNormalized);
            // At zero offset the curve input is 0, and at full offset it is 1; the curve output
            // blends between the frame's base field of view and maxFOV.
            positionController.targetCamera.fieldOfView = Mathf.Lerp(frames[activeFrame].fov, maxFOV, factor);

     }
    }
}
