/*
 * Keeps one pool per prefab, keyed by the prefab's instance ID, and places each pool under its own
 * child object named "<prefab>_Pool". Get creates a pool on first use and stamps the key on the
 * returned instance; Release reads that key back to find the right pool.
 */
using System.Collections.Generic;
using DSystem.Pool;
using Dranonor;
using UnityEngine;

public class N_PoolManager : Singleton_MonoBehaviour<N_PoolManager>
{
        Dictionary<int, PoolObject<PoolMonoBehaviour>> _poolObjects = new Dictionary<int, PoolObject<PoolMonoBehaviour>>();

        public override void Awake()
        {
                base.Awake();
                _poolObjects = new Dictionary<int, PoolObject<PoolMonoBehaviour>>();
        }

        void CreatePool(PoolMonoBehaviour poolObject)
        {
                // The key is the instance ID of the object passed in, so passing a spawned
                // instance instead of the prefab makes a separate pool.
                int key = poolObject.GetInstanceID();
                if (!_poolObjects.ContainsKey(key))
                {
                        var obj = new GameObject($"{poolObject.name}_Pool");
                        obj.transform.parent = transform;
                        _poolObjects.Add(key, new PoolObject<PoolMonoBehaviour>(poolObject, obj.transform, false));
                }
        }

        public T Get<T>(T poolObject, Transform parent = null) where T : PoolMonoBehaviour
        {
                int key = poolObject.GetInstanceID();
                if (!_poolObjects.ContainsKey(key))
                {
                        CreatePool(poolObject);
                }

                // The cast assumes the pool hands back the same type as the prefab passed in.
                var result = (T) _poolObjects[key].Get();
                result.poolObjectsKey = key;
                // The position is set in world space before reparenting. Because assigning
                // transform.parent keeps the world position, the object stays at the world origin.
                result.transform.position = Vector3.zero;
                if (parent != null)
                        result.transform.parent = parent;
                return result;
        }

        public void Release(PoolMonoBehaviour target)
        {
                int key = target.poolObjectsKey;
                // An object whose key matches no pool, such as one never taken from Get, is only
                // deactivated.
                if (!_poolObjects.ContainsKey(key))
                {
                        target.gameObject.SetActive(false);
                        return;
                }

                _poolObjects[key].Release(target);
        }
}
