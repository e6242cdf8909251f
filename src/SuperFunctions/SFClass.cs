/*
 * Static math helpers for 2D vectors and angles, exponential decay and soft clamping, in-place
 * shuffles and array copying.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SuperFunctions
{ 
    public class SFClass
    {
        ///Returns true if "checkedVector" is clockwise of "anchorVector". Use e.g. 
        ///(mouseDirectionVector - shipDirectionVector) and (shipDirectionVector - shipPositionVector)
        public static bool isClockwise (Vector2 checkedVector, Vector2 anchorVector) {
		    // Sign of the 2D cross product: anchor (0,1) with checked (1,0) gives 1 > 0, so true;
		    // collinear vectors give false.
		    return (-anchorVector.x * checkedVector.y + anchorVector.y * checkedVector.x) > 0;
	    }

        public static float DecayFloat (float input, float decayRate, float time)
        {
            // Exponential decay: rate 1 over time 1 leaves about 0.37 of the input.
            return input * Mathf.Exp(-decayRate * time);
        }

        public static float SoftClamp(float input, float min, float max, float decayRate, float time)
        {
            float clampedValue = Mathf.Clamp(input, min, max);
            float remainingValue = input - clampedValue;
            // Only the part outside [min, max] decays: input 12, range 0 to 10, rate 0.693 and
            // time 1 give 10 + 1 = 11.
            remainingValue = DecayFloat(remainingValue, decayRate, time);
            return (clampedValue + remainingValue);
        }

        public static Vector2 RotateVector(Vector2 v, float degrees)
        {
            float x = Mathf.Cos(degrees * Mathf.PI / 180.0f);
            float y = Mathf.Sin(degrees * Mathf.PI / 180.0f);
            // Standard rotation matrix; positive degrees turn counterclockwise, so (1,0) rotated
            // by 90 gives about (0,1).
            return new Vector2(x * v.x - y * v.y, y * v.x + x * v.y);
        }

        public static float degreesFromVector(Vector2 v)
        {
            Vector2 unitVector = new Vector2(1, 0);
            float returnVal = Vector2.Angle(unitVector, v);
            //You need the cross product. It checks whether you're on the right side of the plane dividing +angle from -angle
            if (Vector3.Cross(unitVector, v).z > 0)
            {
                // The cross product's z equals v.y, so a vector with positive y maps to 360 minus
                // the angle: (0,1) gives 270 and (0,-1) gives 90, measured clockwise from +x.
                returnVal = 360 - returnVal;
            }
            return returnVal;
        }

        //Fisher-Yates Shuffle, in place
        public static void Shuffle<T>(List<T> newList)
        {
            int n = newList.Count;
            for(int i = 0; i < n; i++)
            {
                // r ranges from i to n-1 because the int Random.Range excludes its maximum, which
                // gives every permutation equal odds.
                int r = i + Random.Range(0, n - i);
                T t = newList[r];
                newList[r] = newList[i];
                newList[i] = t;
            }
        }
        public static void Shuffle<T>(T[] newArray)
        {
            int n = newArray.Length;
            for (int i = 0; i < n; i++)
            {
                int r = i + Random.Range(0, n - i);
                T t = newArray[r];
                newArray[r] = newArray[i];
                newArray[i] = t;
            }
        }
        public static T[] DeepCopy<T> (T[] fromArray)
        {
            // Copies element by element into a new array; reference-type elements are shared by
            // both arrays.
            T[] newArray = new T[fromArray.Length];
            for(int i = 0; i < fromArray.Length; i++)
            {
                newArray[i] = fromArray[i];
            }
            return newArray;
        }
    }
}
