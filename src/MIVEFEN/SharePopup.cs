/*
 * Offers to share an ascend; closing it, after sharing or not, resets the ascend through
 * AscendManager.
 */
using UnityEngine;

namespace MIVEFEN
{
    public class SharePopup : MonoBehaviour
    {
        public void Show() {
            gameObject.SetActive(true);
            GUIController.instance.AddToBackQueue(gameObject);
        }

        public void Close() {
            gameObject.SetActive(false);
            GUIController.instance.RemoveFromBakcQueue();
            AscendManager.ASCEND_RESET();
        }

        public void Share() {
            // Shares the current stage number, then closes, which also runs the ascend reset.
            AscendManager.ShareAscend(StagesManager.LoadCurrentStage().stageNumber);
            Close();
        }
    }
}
