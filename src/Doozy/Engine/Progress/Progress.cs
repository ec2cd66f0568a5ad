/*
 * Option sets for a progressor: how a value is compared, which of its variables is read or
 * targeted, and whether its value resets and to which value.
 */
using System;
using UnityEngine;

namespace Doozy.Engine.Progress
{
    public enum CompareType { Between, NotBetween, EqualTo, NotEqualTo, GreaterThan, LessThan, GreaterThanOrEqualTo, LessThanOrEqualTo }
    public enum ProgressorVariable { Value, Progress, InverseProgress }
    [Serializable]
    public enum ResetValue { Disabled, ToMinValue, ToMaxValue, ToCustomValue }
    public enum TargetProgress { Progress, InverseProgress }
    public enum TargetVariable { Value, MinValue, MaxValue, Progress, InverseProgress }
}
