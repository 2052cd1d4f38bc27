// Stand-in for Unity's Addressables (namespace UnityEngine.AddressableAssets): not the package. There
// are no audio files: a load gives a silent clip named by its address, and Completed runs at once,
// as it does for a load that has already finished.
using System;

namespace UnityEngine.AddressableAssets
{
    public class AsyncOperationHandle<T>
    {
        public T Result { get; internal set; }

        public event Action<AsyncOperationHandle<T>> Completed
        {
            add { value(this); }
            remove { }
        }
    }

    public static class Addressables
    {
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) where T : Object, new() =>
            new AsyncOperationHandle<T> { Result = new T { name = key.ToString() } };
    }
}
