// Stand-in for DOTween (DG.Tweening): linear tweens run each frame from a getter's value to an end value, with their settings.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum AxisConstraint
    {
        None,
        X,
        Y,
        Z
    }

    /// <summary>A running tween: it reads its start value on its first update, then moves linearly to the end, sets the
    /// end value, runs onComplete once and dies.</summary>
    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal object m_Target;
        internal object m_Id;
        internal GameObject m_Link;
        internal bool m_IndependentUpdate;
        internal float m_Duration;
        internal float m_Elapsed;
        internal bool m_Started;
        internal bool m_Active = true;

        /// <summary>Reads the start value from the getter.</summary>
        internal abstract void Begin();

        /// <summary>Sets the value at the fraction k (0 to 1) of the way.</summary>
        internal abstract void Apply(float k);

        internal void Advance(float delta)
        {
            if (!m_Started)
            {
                m_Started = true;
                Begin();
            }
            m_Elapsed += delta;
            if (m_Elapsed < m_Duration) Apply(m_Elapsed / m_Duration);
            else Complete();
        }

        internal void Complete()
        {
            if (!m_Started)
            {
                m_Started = true;
                Begin();
            }
            Apply(1f);
            m_Active = false;
            onComplete?.Invoke();
        }
    }

    public static class DOTween
    {
        private static EngineState s_Engine;
        private static List<Tween> s_Tweens = new List<Tween>();

        /// <summary>The running tweens of this engine state; the per-frame update is registered with the first one.</summary>
        private static List<Tween> Tweens()
        {
            if (s_Engine != Engine.s)
            {
                s_Engine = Engine.s;
                s_Tweens = new List<Tween>();
                Engine.s.FrameUpdaters.Add(Update);
            }
            return s_Tweens;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = null;
            t = new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration,
                (current, from, to, k) => t.m_Options.Apply(current, from + (to - from) * k));
            return Play(t);
        }

        internal static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            TweenerCore<Vector2, Vector2, VectorOptions> t = null;
            t = new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration,
                (current, from, to, k) => t.m_Options.Apply(current, from + (to - from) * k));
            return Play(t);
        }

        internal static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Play(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, (current, from, to, k) => from + (to - from) * k));
        }

        private static T Play<T>(T t) where T : Tween
        {
            Tweens().Add(t);
            return t;
        }

        /// <summary>Kills the tweens with this target and id; complete sets their end value and runs onComplete first.</summary>
        public static int Kill(object target, object id, bool complete)
        {
            return Kill(t => ReferenceEquals(t.m_Target, target) && Equals(t.m_Id, id), complete);
        }

        internal static int Kill(Func<Tween, bool> match, bool complete)
        {
            var killed = Tweens().Where(t => t.m_Active && match(t)).ToList();
            foreach (var t in killed)
            {
                if (complete) t.Complete();
                else t.m_Active = false;
            }
            return killed.Count;
        }

        private static void Update()
        {
            foreach (var t in s_Tweens.ToList())
            {
                if (!t.m_Active) continue;
                if (t.m_Link is not null && t.m_Link == null)
                {
                    t.m_Active = false;
                    continue;
                }
                try
                {
                    t.Advance(t.m_IndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    t.m_Active = false;
                    Debug.LogException(e);
                }
            }
            s_Tweens.RemoveAll(t => !t.m_Active);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.m_Target = target;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.m_Id = id;
            return t;
        }

        /// <summary>The tween dies when the GameObject is destroyed.</summary>
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween
        {
            t.m_Link = gameObject;
            return t;
        }

        /// <summary>An independent tween runs on unscaled time.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.m_IndependentUpdate = isIndependentUpdate;
            return t;
        }

        /// <summary>Only the constrained axis changes; snapping rounds the values to whole numbers.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> SetOptions(this TweenerCore<Vector3, Vector3, VectorOptions> t, AxisConstraint axisConstraint, bool snapping)
        {
            t.m_Options.axisConstraint = axisConstraint;
            t.m_Options.snapping = snapping;
            return t;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T value);

    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tween where TPlugOptions : struct
    {
        private readonly DOGetter<T1> m_Getter;
        private readonly DOSetter<T1> m_Setter;
        private readonly T2 m_EndValue;
        private readonly Func<T1, T1, T2, float, T1> m_Lerp;
        private T1 m_StartValue;
        internal TPlugOptions m_Options;

        /// <summary>lerp gives the value from the current one, the start, the end and the fraction of the way.</summary>
        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T1, T2, float, T1> lerp)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_EndValue = endValue;
            m_Duration = duration;
            m_Lerp = lerp;
        }

        internal override void Begin() => m_StartValue = m_Getter();

        internal override void Apply(float k) => m_Setter(m_Lerp(m_Getter(), m_StartValue, m_EndValue, k));
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
        internal AxisConstraint axisConstraint;
        internal bool snapping;

        /// <summary>The value with only the constrained axis taken from it (all of it without a constraint), rounded when snapping.</summary>
        internal Vector3 Apply(Vector3 current, Vector3 value)
        {
            if (snapping) value = new Vector3(Mathf.RoundToInt(value.x), Mathf.RoundToInt(value.y), Mathf.RoundToInt(value.z));
            switch (axisConstraint)
            {
                case AxisConstraint.X:
                    current.x = value.x;
                    return current;
                case AxisConstraint.Y:
                    current.y = value.y;
                    return current;
                case AxisConstraint.Z:
                    current.z = value.z;
                    return current;
                default:
                    return value;
            }
        }
    }

    /// <summary>A float tween has no options.</summary>
    internal struct FloatOptions
    {
    }
}
