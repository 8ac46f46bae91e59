using UnityEngine;

namespace Fensalix.Asset
{
    /// <summary>
    /// Loaded assets, by address.
    /// </summary>
    public interface IAssetCache
    {
        /// <summary>
        /// Makes an instance of the prefab at the address under the parent and returns its
        /// component of type T.
        /// </summary>
        T Instantiate<T>(string address, Transform parent) where T : Component;
    }
}
