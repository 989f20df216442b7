/*
 * Pools opponent cars. New cars are created unparented at the spawn parent's position and kept
 * inactive. GetCarInSpawn places a pooled car on a spawn point and activates it, and Push hides a
 * car and returns it to the pool.
 */
using UnityEngine;

public sealed class CarPool : BasePool<OpponentController>
{
    public float overtakeAmount;
    public Car carModelPrefab;

    public sealed override void Push(OpponentController opponent)
    {
        // Resets the car's local position to the spawn parent's world position before hiding it.
        opponent.transform.localPosition = spawnParent.position;
        opponent.gameObject.SetActive(false);
        base.Push(opponent);
    }

    public OpponentController GetCarInSpawn(Transform spawnPoint)
    {
        OpponentController opponent = Pop();
        opponent.transform.position = spawnPoint.position;
        opponent.transform.rotation = spawnPoint.rotation;
        opponent.gameObject.SetActive(true);
        return opponent;
    }
    protected sealed override OpponentController AddNewObject(bool cache)
    {
        GameObject obj = Instantiate(prefab);
        AssetGPULoader.Instance.PreLoadObject(obj);
        OpponentController opponent = obj.GetComponent<OpponentController>();
        opponent.transform.position = spawnParent.position;

        pooledObjects.Add(opponent);
        obj.SetActive(false);

        return opponent;
    }
}
