/*
 * Shows the rating prompt over a blurred background and passes the player's choice to
 * StandardRater. Show registers the window for back handling and blocks raycasts for 1.5 seconds.
 * RateOption maps 0, 1 and 2 to the no, low and high actions, then hides the window and undoes
 * Show's blur and back-queue entry.
 */
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.Rater.Standard;

namespace MIVEFEN
{
    public class RaterWindow : MonoBehaviour, IClose
    {
        public BlockRaycaster block;

        public void Show()
        {
            GameController.Instance.addBlurOnWindow();
            GUIController.instance.AddToBackQueue(gameObject);
            gameObject.SetActive(true);
            block.Block(1.5f);
        }

        public void RateOption (int option) {
            switch (option) {
                case 0:
                    StandardRater.Instance.NoAction();
                    break;
                case 1:
                    StandardRater.Instance.LowAction();
                    // Only low and high ratings set the ShowRater pref; any value other than 0, 1
                    // or 2 goes straight to closing.
                    PlayerPrefsController.SetBool("ShowRater", true);
                    GUIController.instance.ShowThanksPopup();
                    break;
                case 2:
                    StandardRater.Instance.HighAction();
                    PlayerPrefsController.SetBool("ShowRater", true);
                    break;
            }

            gameObject.SetActive(false);
            GameController.Instance.removeBlurOnWindow();
            GUIController.instance.RemoveFromBakcQueue();
        }

        /// <summary>
        /// Dismissing counts as option 0.
        /// </summary>
        public void Close() {
            RateOption(0);
        }
    }
}
