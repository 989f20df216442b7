/*
 * Keeps a list of inactive instances of a prefab's component. Callers take instances with Pop and
 * hand them back with Push, and new instances are created on demand when the list runs dry. Start
 * preloads poolCount instances when autoLoad is set. Subclasses override AddNewObject and Push to
 * change placement and reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasePool<T> : MonoBehaviour where T : Component
{
    public bool autoLoad = true;
    public GameObject prefab;
    public int poolCount;
    public Transform spawnParent;

    protected List<T> pooledObjects = new List<T>();

    private void Start()
    {
        if (autoLoad)
            Load(poolCount);
    }

    /// <summary>
    /// Does nothing without a prefab, so a pool with no prefab assigned starts empty and fills only
    /// through Pop.
    /// </summary>
    void Load(int count)
    {
        if (prefab == null) return;

        for (int i = 0; i < count; i++)
            AddNewObject(true);
    }

    protected virtual T AddNewObject(bool cache)
    {
        GameObject obj = Instantiate(prefab, spawnParent);
        AssetGPULoader.Instance.PreLoadObject(obj);
        obj.SetActive(false);
        T component = obj.GetComponent<T>();
        pooledObjects.Add(component);
        return component;
    }

    public virtual T Pop()
    {
        if (pooledObjects.Count == 0)
            AddNewObject(false);

        T obj = pooledObjects.Pop();

        // If the taken entry is null, one fresh instance is added and taken in its place.
        if (obj == null)
        {
            AddNewObject(false);
        }
        else
        {
            return obj;
        }

        return pooledObjects.Pop();
    }

    protected T PopRandom()
    {
        if (pooledObjects.Count == 0)
            AddNewObject(false);

        T obj = pooledObjects.PopRandom();

        if (obj == null)
        {
            AddNewObject(false);
        }
        else
        {
            return obj;
        }

        return pooledObjects.PopRandom();
    }

    public virtual void Push(T obj)
    {
        pooledObjects.Add(obj);
    }
}
