/*
 * Shows one stage's map picture and number, or hides itself and clears both when given null.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageMapPreviewItem : MonoBehaviour
{
    [SerializeField] private Text stageNumDisplay;
    [SerializeField] private Image stagePic;

    public void Set(Stage stage)
    {
        if (stage != null)
        {
            // Reactivates a slot that an earlier null had hidden.
            if (!gameObject.activeSelf)
                gameObject.SetActive(true);

            stagePic.sprite = SpriteHolder.instance.GetMapPreviewIcon(stage.mapVariant);
            stageNumDisplay.text = stage.stageNumber.ToString();
        }
        else
        {
            gameObject.SetActive(false);
            // Clears the sprite and number so nothing of the previous stage remains.
            stagePic.sprite = null;
            stageNumDisplay.text = string.Empty;
        }
    }
}
