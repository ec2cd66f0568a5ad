/*
 * Attribute holding a float minimum and maximum, set once by the constructor and read-only
 * afterwards.
 */
using System;

namespace Doozy.Engine.Attributes
{
    public class MinMaxRangeAttribute : Attribute
    {
        public float Min { get; private set; }
        public float Max { get; private set; }
 
        public MinMaxRangeAttribute(float min, float max)
        {
            Min = min;
            Max = max;
        }
    }
}
