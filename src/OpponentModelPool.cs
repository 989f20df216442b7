/*
 * Keeps a pool of inactive opponent models built from a prefab list. Populate instantiates models
 * cycling through the prefabs, GetRandomModel hands out a random free one, and ReturnModel
 * deactivates, cleans and parks a model in a used list. When the free list runs out the used list
 * becomes the free list, and only when both are empty is a new model spawned.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpponentModelPool : MonoBehaviour
{
    public OpponentModelVariant variant;
    
    private List<GameObject> prefabs;
    private List<OpponentModel> models = new List<OpponentModel>();
    private List<OpponentModel> usedModels = new List<OpponentModel>();
    /// <summary>
    /// Counts every instantiation, including prefabs without an OpponentModel, and picks the next
    /// prefab in turn.
    /// </summary>
    private int spawnedCount;

    private Transform tf;
    
    public void Populate(List<GameObject> prefabs, int count = -1)
    {
        this.prefabs = prefabs;
        if (prefabs.Count == 0)
        {
            return;
        }

        tf = transform;

        int prefabsCount = prefabs.Count;
        // -1 means one per prefab; otherwise prefabs repeat, so 3 prefabs and a count of 5 spawn
        // prefabs 0, 1, 2, 0, 1.
        int instantiations = count != -1 ? count : prefabsCount;
        
        for (int i = 0; i < instantiations; i++)
        {
            SpawnNew(prefabs[i % prefabsCount]);
        }
    }

    private void SpawnNew(GameObject prefab)
    {
        GameObject go = Instantiate(prefab, tf);
        var model = go.GetComponent<OpponentModel>();
        
        // Instances without OpponentModel stay under the pool but are not tracked.
        if (model)
        {
            model.Init();
            model.variant = variant;
            
            model.SetActive(false);
            models.Add(model);
        }
        
        spawnedCount++;
    }
    
    public OpponentModel GetRandomModel()
    {
        if (models.Count == 0)
        {
            if (usedModels.Count > 0)
            {
                // Swapping lists recycles returned models in bulk, so none is reused until every
                // free one has been taken.
                models = usedModels;
                usedModels = new List<OpponentModel>();
            }
            else
            {
                SpawnNew(prefabs[spawnedCount % prefabs.Count]);
            }
        }
        
        return models.PopRandom();
    }

    public void ReturnModel(OpponentModel model)
    {
        // Moves the model back under the pool, keeping its local values.
        model.transform.SetParent(transform, false);
        model.SetActive(false);
        model.Cleanup();
        
        usedModels.Add(model);
    }
}
