/*
 * Keeps named queues of inactive prefab copies for reuse. Awake builds one queue per poolInfo
 * entry, parented under this object, and records each prefab by pool name. PopFromPool hands out a
 * queued copy, or instantiates a new inactive one when the queue is empty. PushToPool deactivates
 * an object and returns it to its queue under this transform. Pools exist only once Awake has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PoolInfo
{
    public string poolName;
    public GameObject prefab;
    public int poolCount;
}

public class ObjectPool : MonoBehaviour
{
    private static ObjectPool _instance = null;

    public PoolInfo[] poolInfo;

    private Dictionary<string, Queue<GameObject>> pools = new Dictionary<string, Queue<GameObject>>();
    private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    public static ObjectPool Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("ObjectPool == null");
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
        for (int i = 0; i < poolInfo.Length; i++)
        {
            Queue<GameObject> pool = new Queue<GameObject>();
            for (int j = 0; j < poolInfo[i].poolCount; j++)
            {
                pool.Enqueue(CreateItem(poolInfo[i].prefab, transform));
            }
            // A repeated poolName replaces the earlier queue, whose copies stay behind as idle
            // children.
            pools[poolInfo[i].poolName] = pool;
            prefabs[poolInfo[i].poolName] = poolInfo[i].prefab;
        }
    }

    private GameObject CreateItem(GameObject prefab, Transform parent)
    {
        GameObject obj = Instantiate(prefab, parent);
        obj.SetActive(false);
        return obj;
    }

    public GameObject PopFromPool(string name, Transform parent)
    {
        // An unknown name throws KeyNotFoundException. The object comes back inactive either way,
        // so the caller must activate it.
        Queue<GameObject> pool = pools[name];
        if (pool.Count == 0)
        {
            return CreateItem(prefabs[name], parent);
        }
        GameObject obj = pool.Dequeue();
        obj.transform.SetParent(parent);
        return obj;
    }

    public void PushToPool(string name, GameObject obj)
    {
        obj.SetActive(false);
        obj.transform.SetParent(transform);
        pools[name].Enqueue(obj);
    }
}
