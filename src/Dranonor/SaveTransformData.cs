/*
 * Keeps one snapshot per GameObject of its parent, world position, local position and local scale.
 * SetPostionData records or replaces the snapshot, and GetPostionData returns it, or null for an
 * object that was never recorded.
 */
using System.Collections.Generic;
using Dranonor.Extensions.UnityEngine;
using UnityEngine;

namespace Dranonor
{
    public class SaveTransformData
    {
        class SaveGameObjectData
        {
            public CloneTransformData CloneTransformData = new CloneTransformData();
            public SaveGameObjectData(GameObject gameObject)
            {
                // The parent is kept as a reference, while the vectors are Vector3 values, so
                // later movement of the object leaves them unchanged. Rotation is not saved.
                CloneTransformData.parent = gameObject.transform.parent;
                CloneTransformData.position = gameObject.transform.position.Clone();
                CloneTransformData.localPosition = gameObject.transform.localPosition.Clone();
                CloneTransformData.localScale = gameObject.transform.localScale.Clone();
            }
        }

        public class CloneTransformData
        {
            public Transform parent;
            public Vector3 position;
            public Vector3 localPosition;
            public Vector3 localScale;
        }
        
        /// <summary>
        /// Keyed by GameObject reference, so each object has at most one snapshot.
        /// </summary>
        private Dictionary<GameObject, SaveGameObjectData> _saveGameObjectDatas = new Dictionary<GameObject, SaveGameObjectData>();

        /// <summary>
        /// 位置を保存
        /// </summary>
        /// <param name="gameObject"></param>
        public void SetPostionData(GameObject gameObject)
        {
            if (_saveGameObjectDatas.ContainsKey(gameObject))
            {
                _saveGameObjectDatas[gameObject] = new SaveGameObjectData(gameObject);
            }
            else
            {
                _saveGameObjectDatas.Add(gameObject, new SaveGameObjectData(gameObject));
            }
        }

        /// <summary>
        /// 保存した位置を取得
        /// </summary>
        /// <param name="gameObject"></param>
        /// <returns></returns>
        public CloneTransformData GetPostionData(GameObject gameObject)
        {
            if (_saveGameObjectDatas.ContainsKey(gameObject))
            {
                // The stored instance itself is returned, so edits to its fields change what later
                // calls return.
                return _saveGameObjectDatas[gameObject].CloneTransformData;
            }
            return null;
        }
    }
}
