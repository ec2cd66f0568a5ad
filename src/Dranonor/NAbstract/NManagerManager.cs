/*
 * Keeps a list of ANManager instances and broadcasts Update, FixedUpdate and Reset to each of them
 * through PlayManagersVoid. An instance is added at most once, and managers can be removed one at
 * a time or all together. Null entries are pruned during any broadcast.
 */
using System;
using System.Collections.Generic;

namespace Dranonor.NAbstract
{
    /// <summary>
    /// InManagerを管理するのを忘れない
    /// </summary>
    public class NManagerManager
    {
        List<ANManager> _aNManagers = new List<ANManager>();


        /// <summary>
        /// マネージャーをインスタンスに追加
        /// マネージャーの追加漏れが無いように注意してください
        /// </summary>
        /// <param name="addManager"></param>
        public void AddNManager(ANManager addManager)
        {
            // Adding an instance that is already listed does nothing; null can be added and is
            // dropped on the next broadcast.
            if (!_aNManagers.Contains(addManager)) _aNManagers.Add(addManager);
        }

        /// <summary>
        /// マネージャーをインスタンスから削除する
        /// </summary>
        /// <param name="removeManager"></param>
        public void RemoveNManager(ANManager removeManager)
        {
            _aNManagers.Remove(removeManager);
        }

        /// <summary>
        /// すべてのマネージャーをインスタンスから削除する
        /// </summary>
        public void AllRemoveNManager()
        {
            _aNManagers = new List<ANManager>();
        }

        /// <summary>
        /// マネージャーのUpdateを起動する
        /// </summary>
        public void Update()
        {
            PlayManagersVoid((x) => x.Update());
        }

        /// <summary>
        /// マネージャーのFixedUpdateを起動する
        /// </summary>
        public void FixedUpdate()
        {
            PlayManagersVoid((x) => x.FixedUpdate());
        }

        /// <summary>
        /// マネージャーのリセットを行う
        /// </summary>
        public void Reset()
        {
            PlayManagersVoid((x) => x.Reset());
        }

        private void PlayManagersVoid(Action<ANManager> action)
        {
            // Walking backwards lets RemoveAt drop entries without skipping any, and lets a
            // manager remove itself during its own call. Managers therefore run in the reverse of
            // the order they were added.
            for (int i = _aNManagers.Count - 1; i >= 0; i--)
            {
                //破棄されていたら
                if (_aNManagers[i] == null)
                {
                    _aNManagers.RemoveAt(i);
                    continue;
                }
                action(_aNManagers[i]);
            }
        }
    }
}
