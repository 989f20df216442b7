/*
 * Provides a smoothed frame time for code such as the camera controllers. A 128-slot ring buffer
 * of recent Time.deltaTime values is averaged each LateUpdate, and that average is blended half
 * and half with the previous result. The first instance to run Awake becomes the static instance
 * and seeds every slot with 0.016. ForceStop makes SmoothDeltaTime report 0 until ForceStart,
 * freezing motion that scales by it.
 */
using UnityEngine;

namespace MIVEFEN
{


    public class TimeSmoother : MonoBehaviour {

        /// <summary>
        /// Window size; a single slow frame moves the average by only 1/128 of its duration.
        /// </summary>
        private const int listLength = 128;
        private float[] timeList;
        private int index;

        private float oldSmoothTime;
        private float smoothDeltaTime;

        public static TimeSmoother instance;

        private bool stop;

        public bool Stop
        {
            get
            {
                return stop;
            }
        }


        void Awake()
        {
            if (instance == null)
            {
                instance = this;
                timeList = new float[listLength];
                index = 0;
                InitTimeList();
                // oldSmoothTime is still 0 at this call, so the seeded average of 0.016 comes out
                // as 0.008 and climbs toward 0.016 over later frames.
                CalculateSmoothDeltaTime();
                oldSmoothTime = smoothDeltaTime;
            }
        }

        void LateUpdate()
        {
            if (stop)
            {
                // While stopped, no frame times enter the buffer and oldSmoothTime keeps its value
                // from before the stop.
                smoothDeltaTime = 0f;
                return;
            }
            AddTime();
            CalculateSmoothDeltaTime();
        }

        public void ForceStop()
        {
            stop = true;
        }

        public void ForceStart()
        {
            stop = false;
        }

        public float SmoothDeltaTime()
        {
            return smoothDeltaTime;
        }

        public float DeltaTime()
        {
            return Time.deltaTime;
        }


        /// <summary>
        /// Fills every slot, then blends once with the previous value, so the result reaches the
        /// new value only over following frames.
        /// </summary>
        public void ClearWithValue(float value)
        {
            for(int i=0; i < timeList.Length; i++)
            {
                timeList[i] = value;
            }
            CalculateSmoothDeltaTime();
        }

        private void InitTimeList()
        {
            for(int i = 0; i < listLength; i++)
            {
                timeList[i] = 0.016f;
            }
        }

        private void AddTime()
        {
            // Wraps so the oldest slot is overwritten next.
            if (index == listLength)
            {
                index = 0;
            }
            timeList[index] = Time.deltaTime;
            index++;
        }

        private void CalculateSmoothDeltaTime()
        {
            float sum = 0f;
            for(int i = 0; i < listLength; i++)
            {
                sum += timeList[i];
            }

            smoothDeltaTime = sum / listLength;
            // Half and half with the previous result, e.g. average 0.02 and previous 0.016 give
            // 0.018.
            smoothDeltaTime = (smoothDeltaTime + oldSmoothTime) / 2;

            oldSmoothTime = smoothDeltaTime;
        }

    }
}
