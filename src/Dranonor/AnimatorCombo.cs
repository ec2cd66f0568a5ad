/*
 * Plays a queued list of Animator states one after another and fires optional callbacks for each.
 * AddComboData queues entries, Start plays the first entry, and CheckUpdate must then be called
 * every frame to move the sequence on. An entry ends once the value from NowAnimeTime goes past
 * its LoopCnt. Then the next entry is played, or OnCompleateAction fires after the last one.
 * _counter, _loopCnt and _startFlg are the state shared between Start and CheckUpdate.
 */
using System;
using System.Collections.Generic;
using Dranonor.Extensions.UnityEngine;
using UnityEngine;

namespace Dranonor
{
    public class AnimatorCombo
    {
        private bool _startFlg;
        
        private Animator _animator;

        /// <summary>
        /// Entries are played in the order they were added, and _counter indexes the one currently
        /// playing.
        /// </summary>
        private List<ComboData> _comboDatas = new List<ComboData>();


        private int _counter;

        public Action OnCompleateAction;

        /// <summary>
        /// Holds the last whole-number value read from NowAnimeTime, so that LoopAction fires once
        /// each time that value changes rather than every frame.
        /// </summary>
        private int _loopCnt;

        class ComboData
        {
            public string AnimeName;
            public int    LoopCnt;
            public int    Layer;
            public AnimeComboParam Param;

            public ComboData(string animeName, int loopCnt = 1, int layer = 0)
            {
                AnimeName = animeName;
                LoopCnt = loopCnt;
                Layer = layer;
            }
        }


        public class AnimeComboParam
        {
            public Action StartAction;
            public Action EndAction;
            public Action LoopAction;
        }
        
        public AnimatorCombo(Animator animator)
        {
            _animator = animator;
        }

        /// <summary>
        /// When param is null, the entry plays with no callbacks.
        /// </summary>
        public void AddComboData(string animeName, int loopCnt = 1, int layer = 0,AnimeComboParam param = null)
        {
           var data = new ComboData(animeName, loopCnt, layer);
           data.Param = param;
            _comboDatas.Add(data);
        }


        /// <summary>
        /// Calling this again restarts from the first entry. With an empty list _startFlg is still
        /// set, but CheckUpdate returns before it reads the list.
        /// </summary>
        public void Start()
        {
            _startFlg = true;
            _counter = 0;
            if (0 == _comboDatas.Count)
            {
                return;
            }

            ComboData comboData = _comboDatas[_counter];
            _loopCnt = 0;
            _animator.Play(comboData.AnimeName,comboData.Layer);
            comboData.Param?.StartAction?.Invoke();
        }

        public void CheckUpdate()
        {
            if (_startFlg == false)
            {
                return;
            }
            
            if (0 == _comboDatas.Count)
            {
                return;
            }
            
            
            ComboData comboData = _comboDatas[_counter];
            
       
            // For example, with LoopCnt 1 the entry keeps playing while NowAnimeTime is 1 or less,
            // and ends on the first frame it reads higher. EndAction then fires before the next
            // entry starts.
            if (_animator.NowAnimeTime() > comboData.LoopCnt)
            {
                if (comboData.Param != null)
                {
                    comboData.Param.EndAction?.Invoke();
                }
                
                _counter++;
                

                // After the last entry the sequence stops, and OnCompleateAction fires once. Later
                // CheckUpdate calls return at the _startFlg check until Start is called again.
                if (_comboDatas.Count <= _counter)
                {
                    _startFlg = false;
                    OnCompleateAction?.Invoke();
                    
                    return;
                }
                
                ComboData nextData = _comboDatas[_counter];
                // Reset so the new entry's loop count is compared from zero and LoopAction does
                // not fire on its first frame.
                _loopCnt = 0;

                _animator.Play(nextData.AnimeName,nextData.Layer);
                
                if (nextData.Param != null)
                {
                    nextData.Param.StartAction?.Invoke();
                }
            }
            else
            {
                // The value is truncated. For example, 1.3 becomes 1, which differs from the
                // stored 0, so LoopAction fires once and 1 is stored.
                var nowLoopCnt = (int)_animator.NowAnimeTime();

                if (_loopCnt != nowLoopCnt)
                {
                    _loopCnt = nowLoopCnt;
                    if (comboData.Param != null)
                    {
                        comboData.Param.LoopAction?.Invoke();
                    }
                }
            }
            
        }
            
    }

}
