using UnityEngine;

namespace SuperFunctions
{
    //Pseudorandom Timer(s)
    //Prevents long period of non-occurence
    //Prevents streaking
    [System.Serializable]
    public class PseudoRandomTimer
    {
        protected float timeSinceLastEvent;
        public float basePeriod;
        public float correctionStrength;
        public void SetRandomStartTime (float timeMax)
        {
            // Random start values stagger timers so they do not all fire together.
            timeSinceLastEvent = Random.Range(0.0f, timeMax);
        }
        public bool IncrementTimer (float timePeriod)
        {
            // Time is added before the roll, so the roll already counts this period.
            timeSinceLastEvent += timePeriod;
            return EventFires(timePeriod);
        }
        public bool EventFires (float timePeriod)
        {
            bool didHappen = false;

            if (Random.Range(0f, 1f) < Likelihood(timePeriod))
            {
                didHappen = true;
                timeSinceLastEvent = 0.0f;
            }
            return didHappen;
        }

        protected float Likelihood(float timePeriod)
        {
            //Probability scales by period length. Calibrate amounts according to expected default
            float baseProbability = timePeriod / basePeriod;

            //Equals number of time periods since last event occurred
            //Default is 1 time period, meaning an exponent of 0 and thus a coefficient of 1
            float victoryRatio = timeSinceLastEvent / basePeriod;
            // With basePeriod 2, timePeriod 0.1 and correctionStrength 2, the base chance is 0.05.
            // After 4 s the ratio is 2, so the chance doubles to 0.1; just after an event it is
            // halved. A strength of 1 disables correction, and a value over 1 always fires.
            baseProbability *= Mathf.Pow(correctionStrength, victoryRatio - 1);

            return baseProbability;
        }
    }
}
