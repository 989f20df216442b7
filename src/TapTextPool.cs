/*
 * Pool of tap text objects, created inactive under the spawn parent. On return, each one is hidden
 * and reparented there before it rejoins the list.
 */
using UnityEngine;

public sealed class TapTextPool : BasePool<TapText>
{
    public sealed override TapText Pop() => base.Pop();

    public sealed override void Push(TapText obj)
    {
        obj.gameObject.SetActive(false);
        obj.transform.parent = spawnParent;
        base.Push(obj);
    }

    protected sealed override TapText AddNewObject(bool cache)
    {
        GameObject obj = Instantiate(prefab, spawnParent);
        AssetGPULoader.Instance.PreLoadObject(obj);

        TapText component = obj.GetComponent<TapText>();
        pooledObjects.Add(component);
        obj.SetActive(false);
        return component;
    }
}
