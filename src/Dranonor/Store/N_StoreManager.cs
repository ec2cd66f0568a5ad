/*
 * Keeps one shared instance of each IStore type in a list on the singleton. Get returns the first
 * stored entry that is a T and creates and adds one on demand, so data persists between callers
 * until it is removed. ReGet discards existing entries and returns a fresh instance.
 */
using Dranonor.Store.Interface;
using System.Collections.Generic;
using System.Linq;

namespace Dranonor.Store
{
    public class N_StoreManager : Singleton_MonoBehaviour<N_StoreManager>
    {
        List<IStore> _stores = new List<IStore>();       //ストアを格納するリスト

        /// <summary>
        /// IStore型のデータを取得．なければ新規作成
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T Get<T>() where T : IStore, new()
        {
            // `is T` also matches subclasses, so a derived store can answer a request for its base
            // type.
            var store = Instance._stores.FirstOrDefault(v => v is T);

            if(store == null)
            {
                store = new T();
                Instance._stores.Add(store);
            }

            return (T)store;
        }


        /// <summary>
        /// 型のデータのリセット＆取得
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T ReGet<T>() where T : IStore, new()
        {
            RemoveType<T>();
            return Get<T>();
        }

        /// <summary>
        /// 型のデータをリセット
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public static void RemoveType<T>() where T : IStore, new()
        {
            // Removes every entry that is a T, including subclass stores.
            Instance._stores.RemoveAll(x => x is T);
        }

        /// <summary>
        /// リストの中を丸ごと空に
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public static void RemoveAll<T>() where T : IStore, new()
        {
            // T is not used; every stored type is discarded.
            Instance._stores = new List<IStore>();
        }
    }

}
