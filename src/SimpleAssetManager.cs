/*
 * Loads groups of text assets through Addressables, one request at a time, and keeps each asset's
 * text in memory under its group and asset name. AddLoadRequest queues a group key. A coroutine
 * started in Start polls the queue every frame, loads every TextAsset under that key into a
 * DataPac and then calls the request's callback. The lookup methods return empty arrays or null
 * for groups that have not loaded. The fields are created in Start, so requests and lookups need
 * Start to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class SimpleAssetManager : SingletonMonoBehaviour<SimpleAssetManager>
{
    /// <summary>
    /// Maps asset names to loaded data for one group.
    /// </summary>
    public class DataPac
    {
        public Dictionary<string, object> Dic { get; private set; }

        public DataPac()
        {
            Dic = new Dictionary<string, object>();
        }

        public void Add(string name, object data)
        {
            // On a duplicate name, a warning is logged and only the newest data is kept.
            if (Dic.ContainsKey(name))
            {
                Debug.LogWarning("既にデータがある");
                Dic.Remove(name);
            }
            Dic[name] = data;
        }

        public object GetData(string name)
        {
            // A missing name returns null instead of throwing.
            if (!Dic.ContainsKey(name))
            {
                return null;
            }
            else
            {
                return Dic[name];
            }
        }

    }
    /// <summary>
    /// Pairs a group key with an optional callback that receives that key once the load succeeds.
    /// </summary>
    public class RequestInfo
    {
        public string GroupNameOfLoad { get; private set; }

        public System.Action<string> LoadedCallback { get; private set; }

        public RequestInfo(string groupName, System.Action<string> callback)
        {
            GroupNameOfLoad = groupName;
            LoadedCallback = callback;
        }
    }
    /// <summary>
    /// A group gets an entry here only after a successful load.
    /// </summary>
    private Dictionary<string, DataPac> groupsDic;
    /// <summary>
    /// Pending loads are kept first in, first out.
    /// </summary>
    private List<RequestInfo> requestInfos;

    void Start()
    {
        Debug.Log($"SimpleAssetManager.Start() : ");
        groupsDic = new Dictionary<string, DataPac>();
        requestInfos = new List<RequestInfo>();
        StartCoroutine(LoadCoroutine());
    }

    void Update()
    {
        
    }

    private IEnumerator LoadCoroutine()
    {
        // Skips one frame before the first poll.
        yield return null;

        while (true)
        {
            if (requestInfos.Count > 0)
            {
                var requestInfo = requestInfos[0];
                // The request is removed before the load starts, so each request is tried once
                // even if it fails.
                requestInfos.RemoveAt(0);


                string name = requestInfo.GroupNameOfLoad;

                Debug.Log($">>> LoadCoroutine({name}) : Loading {name}...");
                // With a null per-asset callback, every TextAsset matching the key is loaded in
                // one operation.
                var handle = Addressables.LoadAssetsAsync<TextAsset>(name, null);

                yield return handle;
                Debug.Log($">>> LoadCoroutine({name}) : {handle.Status}");

                if (handle.Status == AsyncOperationStatus.Succeeded)
                {
                    // The pack is created only on success, so a group that failed can be requested
                    // again.
                    if (!groupsDic.ContainsKey(requestInfo.GroupNameOfLoad))
                    {
                        groupsDic[requestInfo.GroupNameOfLoad] = new DataPac();
                    }
                    foreach (var textAsset in handle.Result)
                    {
                        groupsDic[requestInfo.GroupNameOfLoad].Add(textAsset.name, textAsset.text);
                    }
                    // The callback runs only on success; a failed load never calls it.
                    requestInfo.LoadedCallback?.Invoke(requestInfo.GroupNameOfLoad);
                }
                else
                {
                    Debug.LogWarning($">>> LoadCoroutine({name}) : state={handle.Status}");
                }
                // The handle is released on both paths, after the texts have been copied into the
                // pack as strings.
                Addressables.Release(handle);

                yield return null;
            }
            else
            {
                yield return null;
            }
        }
    }

    public void AddLoadRequest(string groupName, System.Action<string> loadedCallback = null)
    {
        // A group that has already loaded invokes the callback at once and queues nothing.
        if (groupsDic.ContainsKey(groupName))
        {
            Debug.Log($"AddLoadRequest({groupName}) : 既にグループが存在している -> Skip");
            loadedCallback?.Invoke(groupName);
            return;
        }
        var requestInfo = new RequestInfo(groupName, loadedCallback);
        requestInfos.Add(requestInfo);
        Debug.Log($"AddLoadRequest({groupName}) : 読み込み要求リストに追加.");
    }

    public string[] GetDataNames(string groupName)
    {
        if (groupsDic.ContainsKey(groupName))
        {
            return groupsDic[groupName].Dic.Select(kv => kv.Key).ToArray();
        }
        else
        {
            // An unknown group gives an empty array, never null.
            return new string[] { };
        }
    }

    public object[] GetDatas(string groupName)
    {
        if (groupsDic.ContainsKey(groupName))
        {
            return groupsDic[groupName].Dic.Select(kv => kv.Value).ToArray();
        }
        else
        {
            return new object[] { };
        }
    }

    public object GetData(string groupName, string dataName)
    {
        if (groupsDic.ContainsKey(groupName))
        {
            // Returns null when the group or the name is missing.
            return groupsDic[groupName].GetData(dataName);
        }
        else
        {
            return null;
        }
    }

}
