// Stand-in for Unity's Addressables (namespaces UnityEngine.AddressableAssets and
// UnityEngine.ResourceManagement.AsyncOperations): not the package. There are no audio files: a load
// gives a silent clip named by its address, and Completed runs at once, as it does for a load that
// has already finished. A loaded clip stays in `loaded` until its handle is released.
using System;
using System.Collections.Generic;
using UnityEngine.AddressableAssets;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<T>
    {
        public T Result { get; internal set; }

        public bool IsValid() => Result is Object asset && Addressables.loaded.Contains(asset);

        public event Action<AsyncOperationHandle<T>> Completed
        {
            add { value(this); }
            remove { }
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    using UnityEngine.ResourceManagement.AsyncOperations;

    public static class Addressables
    {
        /// <summary>The assets loaded and not yet released.</summary>
        public static readonly HashSet<Object> loaded = new HashSet<Object>();

        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) where T : Object, new()
        {
            var asset = new T { name = key.ToString() };
            loaded.Add(asset);
            return new AsyncOperationHandle<T> { Result = asset };
        }

        public static void Release<T>(AsyncOperationHandle<T> handle) => loaded.Remove(handle.Result as Object);
    }
}
