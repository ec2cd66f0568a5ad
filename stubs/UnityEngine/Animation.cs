// Stand-in for Unity's engine (UnityEngine): Animator, AnimationClip, AnimatorStateInfo, AnimatorClipInfo and
// StateMachineBehaviour. A plain animator on one layer ("Base Layer") playing the states the host set up on it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        internal float m_Length;
        internal bool m_IsLooping;

        public float length => m_Length;
        public bool isLooping => m_IsLooping;
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        internal int m_FullPathHash;
        internal int m_ShortNameHash;
        internal float m_NormalizedTime;
        internal bool m_Loop;

        public int fullPathHash => m_FullPathHash;
        /// <summary>The integer part counts the loops played; it grows past 1 for states that do not loop too.</summary>
        public float normalizedTime => m_NormalizedTime;
        public bool loop => m_Loop;

        /// <summary>True for the state's name or its full path ("Base Layer.Name").</summary>
        public bool IsName(string name)
        {
            var hash = Animator.StringToHash(name);
            return hash == m_FullPathHash || hash == m_ShortNameHash;
        }
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;

        public AnimationClip clip => m_Clip;
    }

    public class Animator : Behaviour
    {
        internal const string LayerName = "Base Layer";

        [Serializable]
        internal sealed class State
        {
            public string m_Name;
            public AnimationClip m_Clip;
            public List<StateMachineBehaviour> m_Behaviours;

            /// <summary>A state without a clip lasts a second.</summary>
            internal float Length => m_Clip != null && m_Clip.length > 0f ? m_Clip.length : 1f;
            internal bool Loop => m_Clip != null && m_Clip.isLooping;
            internal bool Matches(int hash) => StringToHash(m_Name) == hash || StringToHash(LayerName + "." + m_Name) == hash;
        }

        [SerializeField] internal List<State> m_States = new List<State>();
        private int m_Current = -1;
        private int m_Entered = -1;
        private float m_NormalizedTime;
        private AnimatorStateInfo m_ExitInfo;

        /// <summary>The CRC32 of the name's UTF-8 bytes.</summary>
        public static int StringToHash(string name)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }

        /// <summary>The playing state; the first state added is the default one.</summary>
        private State CurrentState()
        {
            if (m_Current < 0 && m_States.Count > 0) m_Current = 0;
            return m_Current < 0 ? null : m_States[m_Current];
        }

        private static bool CheckLayer(int layerIndex)
        {
            if (layerIndex == 0) return true;
            Debug.LogError($"Invalid Layer Index '{layerIndex}'");
            return false;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTime);

        /// <summary>Goes to the state at once, from normalizedTime; negative infinity keeps the time of a state
        /// already playing and starts another one from 0. Layer -1 finds the state on any layer.</summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (layer != -1 && !CheckLayer(layer)) return;
            var index = m_States.FindIndex(state => state.Matches(stateNameHash));
            if (index < 0)
            {
                Debug.LogWarning("Animator.GotoState: State could not be found");
                return;
            }
            CurrentState();
            var keepTime = float.IsNegativeInfinity(normalizedTime);
            if (index == m_Current && keepTime) return;
            if (index != m_Current && m_Current == m_Entered) m_ExitInfo = GetCurrentAnimatorStateInfo(0);
            m_Current = index;
            m_NormalizedTime = keepTime ? 0f : normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var state = CurrentState();
            if (!CheckLayer(layerIndex) || state == null) return default;
            return new AnimatorStateInfo
            {
                m_FullPathHash = StringToHash(LayerName + "." + state.m_Name),
                m_ShortNameHash = StringToHash(state.m_Name),
                m_NormalizedTime = m_NormalizedTime,
                m_Loop = state.Loop,
            };
        }

        /// <summary>The clip of the playing state; empty when the state has none.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var state = CurrentState();
            if (!CheckLayer(layerIndex) || state == null || state.m_Clip == null) return new AnimatorClipInfo[0];
            return new[] { new AnimatorClipInfo { m_Clip = state.m_Clip } };
        }

        /// <summary>Advances the state by the frame's game time, then calls its behaviours: exit of the state left
        /// and enter of the new one, then update, move and IK.</summary>
        private void Update()
        {
            var state = CurrentState();
            if (state == null) return;
            m_NormalizedTime += Time.deltaTime / state.Length;
            if (m_Entered != m_Current)
            {
                if (m_Entered >= 0)
                    foreach (var behaviour in m_States[m_Entered].m_Behaviours.ToList())
                        behaviour.OnStateExit(this, m_ExitInfo, 0);
                m_Entered = m_Current;
                foreach (var behaviour in state.m_Behaviours.ToList())
                    behaviour.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
            }
            if (m_Entered != m_Current) return;
            foreach (var behaviour in state.m_Behaviours.ToList())
                behaviour.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
            foreach (var behaviour in state.m_Behaviours.ToList())
                behaviour.OnStateMove(this, GetCurrentAnimatorStateInfo(0), 0);
            foreach (var behaviour in state.m_Behaviours.ToList())
                behaviour.OnStateIK(this, GetCurrentAnimatorStateInfo(0), 0);
        }
    }
}
