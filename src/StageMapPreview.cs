/*
 * Fills the preview slots from an array of stages and ignores any array that does not hold exactly
 * three entries.
 */
using UnityEngine;

public class StageMapPreview : MonoBehaviour
{
    [SerializeField] private StageMapPreviewItem[] stageMapItems;

    public void Set(Stage[] stages)
    {
        if (stages.Length != 3)
            return;

        for (int i = 0; i < stageMapItems.Length; i++)
            stageMapItems[i].Set(stages[i]);
    }

    string GetTag ( ) {
        return "[StageMapList] ";
    }
}
