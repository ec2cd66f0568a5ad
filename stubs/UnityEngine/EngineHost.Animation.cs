// Stand-in for Unity's player: the host's part for animation. The editor's clips and animator states, set up by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        /// <summary>A blank placeholder clip with a name, a length in seconds and a loop flag.</summary>
        public static AnimationClip CreateAnimationClip(string name, float length, bool loop)
        {
            return new AnimationClip { name = name, m_Length = length, m_IsLooping = loop };
        }

        /// <summary>Adds a state to the animator's base layer; the first state added is its default state.</summary>
        public static void AddAnimatorState(Animator animator, string name, AnimationClip clip, params StateMachineBehaviour[] behaviours)
        {
            animator.m_States.Add(new Animator.State { m_Name = name, m_Clip = clip, m_Behaviours = new List<StateMachineBehaviour>(behaviours) });
        }
    }
}
