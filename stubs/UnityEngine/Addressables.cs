// Stand-in for the Addressables package: this build has no Addressables catalog, so every load
// ends as Failed, as a key with no content does.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    public struct AsyncOperationHandle<TObject> : IEnumerator
    {
        public AsyncOperationStatus Status { get; internal set; }
        public TObject Result { get; internal set; }
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => false;
        void IEnumerator.Reset() { }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public static AsyncOperationHandle<IList<T>> LoadAssetsAsync<T>(object key, System.Action<T> callback) =>
            new AsyncOperationHandle<IList<T>> { Status = AsyncOperationStatus.Failed };

        public static void Release<TObject>(AsyncOperationHandle<TObject> handle) { }
    }
}
