// Stand-in for Unity's Addressables (UnityEngine.AddressableAssets): the assets the host registered by address and
// labels, loaded on a later frame; the catalog's keys are their addresses and labels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        private sealed class Entry
        {
            internal string Address;
            internal Object Asset;
            internal string[] Labels;
        }

        private sealed class ResourceLocator : IResourceLocator
        {
            internal List<object> m_Keys;
            public IEnumerable<object> Keys => m_Keys;
        }

        private static List<Entry> s_Entries = new List<Entry>();

        internal static void Register(string address, Object asset, string[] labels) =>
            s_Entries.Add(new Entry { Address = address, Asset = asset, Labels = labels });

        public static AsyncOperationHandle<IResourceLocator> InitializeAsync() =>
            Later<IResourceLocator>("the catalog", () => new ResourceLocator
            {
                m_Keys = s_Entries.SelectMany(e => e.Labels.Prepend(e.Address)).Distinct().Cast<object>().ToList()
            });

        /// <summary>The first asset of the type at the key; for IList&lt;T&gt;, every T at the key (a sheet's sprites).</summary>
        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key) =>
            Later(key, () =>
            {
                var type = typeof(TObject);
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>))
                    return (TObject)AssetList(key, type.GetGenericArguments()[0]);
                return (TObject)(object)Find(key, type).FirstOrDefault();
            });

        /// <summary>Every asset of the type at the key (an address or a label), each passed to the callback too.</summary>
        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(object key, Action<TObject> callback) =>
            Later(key, () =>
            {
                var list = (IList<TObject>)AssetList(key, typeof(TObject));
                if (list != null && callback != null)
                    foreach (var asset in list) callback(asset);
                return list;
            });

        public static void Release<TObject>(AsyncOperationHandle<TObject> handle) => handle.m_Operation.Release();

        private static IEnumerable<Object> Find(object key, Type type) =>
            s_Entries.Where(e => (e.Address == key as string || e.Labels.Contains(key as string)) && type.IsInstanceOfType(e.Asset) && !Object.IsNull(e.Asset))
                .Select(e => e.Asset);

        /// <summary>A List&lt;type&gt; of the assets at the key, or null when there is none.</summary>
        private static IList AssetList(object key, Type type)
        {
            var assets = Find(key, type).ToList();
            if (assets.Count == 0) return null;
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            assets.ForEach(a => list.Add(a));
            return list;
        }

        /// <summary>An operation that finishes at the start of the next frame; an unknown key finishes with a null Result.</summary>
        private static AsyncOperationHandle<TObject> Later<TObject>(object key, Func<TObject> load)
        {
            var operation = new HandleOperation<TObject>();
            Engine.s.NextFrame.Add(() =>
            {
                var result = load();
                if (result == null) Debug.LogError($"Addressables: nothing of type {typeof(TObject).Name} at the key '{key}'");
                operation.Complete(result);
            });
            return new AsyncOperationHandle<TObject>(operation);
        }
    }
}

namespace UnityEngine.AddressableAssets.ResourceLocators
{
    public interface IResourceLocator
    {
        IEnumerable<object> Keys { get; }
    }
}
