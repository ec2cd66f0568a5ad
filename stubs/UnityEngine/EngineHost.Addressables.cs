// Stand-in for Unity's player: the host's part of Addressables, the assets a build holds by address and labels.
namespace UnityEngine
{
    public static partial class EngineHost
    {
        /// <summary>Registers an asset that Addressables loads by its address or any of its labels (several may share one).</summary>
        public static void RegisterAddressable(string address, Object asset, params string[] labels) =>
            AddressableAssets.Addressables.Register(address, asset, labels);
    }
}
