/*
 * Lets the player choose between two sets of saved progress. Show disables sending prefs and
 * decodes the other save's encrypted int prefs to read its max race and ascend count. It then
 * fills two columns with the device model, ascend count plus one and a league and tournament line,
 * one column for that save and one for the running game. Either choice clears the stored data,
 * removes the blur, hides the popup and re-enables sending. LocalPlayerPrefs passes the shown
 * prefs to SendLocalPrefsToServer; ServerPlayerPrefs writes them with SetLocalPrefs and then
 * reloads.
 */
using System.Collections.Generic;
using UnityEngine;
using MIVEFEN.Localization;
using CodeStage.AntiCheat.ObscuredTypes;

using MIVEFEN.PlayFabPhotonPlugin;
using MIVEFEN.LitJson;

namespace MIVEFEN
{
    public class PlayerPrefsConflictPopup : MonoBehaviour
    {
        public LocalizedLabel[] oldAccount;

        public LocalizedLabel[] currentAccount;

        private PlayerPrefsData playerPrefsData;

        public void Show(PlayerPrefsData data) {
            GameController.Instance.addBlurOnWindow();
            // Sending stays disabled until one of the two choice methods re-enables it.
            PlayerPrefsManager.DisableSend();
            playerPrefsData = data;

            int maxIntValue = 0;
            int ascendValue = 0;

            // Without the encrypted int entry both values stay 0, so the old column shows 1,
            // league 1 and Tournament 1, since -1 / 50 and -1 / 5 truncate to 0.
            if (data.playerPrefs.ContainsKey(PlayerPrefsController.EncryptedIntKey))
            {
                // The blob is decrypted with IntKey and parsed as a name-to-int JSON map; a null
                // result becomes an empty map, so missing keys leave the values at 0.
                var intPrefs = JsonMapper.ToObject<Dictionary<string, int>>(ObscuredPrefs.DecryptStringValue(PlayerPrefsController.IntKey, data.playerPrefs[PlayerPrefsController.EncryptedIntKey], string.Empty));
                if (intPrefs == null)
                {
                    intPrefs = new Dictionary<string, int>();
                }
                if (intPrefs.ContainsKey("MaxRace"))
                {
                    maxIntValue = intPrefs["MaxRace"];
                }
                if (intPrefs.ContainsKey("AscendsCount"))
                {
                    ascendValue = intPrefs["AscendsCount"];
                }
            }

            string device = "<color=white>";
            device += data.revisionData.deviceModel;
            device += "</color>";
            oldAccount[0].Refresh("popup_pickProgress_device1", new string[] { device });

            string playTime = "<color=white>";
            playTime += (ascendValue + 1).ToString();
            playTime += "</color>";
            oldAccount[1].Refresh("popup_pickProgress_playTime", new string[] { playTime });

            string score = "<color=white>";
            // Leagues span 50 races: MaxRace 120 gives (119 / 50) + 1 = 3, so the title key is
            // main_league3_title.
            int league = (((maxIntValue - 1) / 50) + 1);
            score += LocalizationManager.GetText(string.Format("main_league{0}_title", league));
            score += ", ";
            // Tournaments run 5 races each, 10 to a league: MaxRace 120 gives (23 % 10)+1 = 4.
            int tournament = ((maxIntValue - 1) / 5) % 10 + 1;
            score += "Tournament ";
            score += tournament;
            score += "</color>";
            oldAccount[2].Refresh("popup_pickProgress_Score", new string[] { score });

            string device2 = "<color=white>";
            device2 += SystemInfo.deviceModel;
            device2 += "</color>";
            currentAccount[0].Refresh("popup_pickProgress_device2", new string[] { device2 });

            string playTime2 = "<color=white>";
            // The current column uses the live player data with the same formulas as the old
            // column.
            playTime2 += (PlayerDataController.AscendsCount + 1).ToString();
            playTime2 += "</color>";
            currentAccount[1].Refresh("popup_pickProgress_playTime2", new string[] { playTime2 });

            string score2 = "<color=white>";
            int league2 = (((PlayerDataController.MaxRace - 1) / 50) + 1);
            score2 += LocalizationManager.GetText(string.Format("main_league{0}_title", league2));
            score2 += ", ";
            int tournament2 = ((PlayerDataController.MaxRace - 1) / 5) % 10 + 1;
            score2 += "Tournament ";
            score2 += tournament2;
            score2 += "</color>";
            currentAccount[2].Refresh("popup_pickProgress_Score2", new string[] { score2 });

            gameObject.SetActive(true);
        }

        public void LocalPlayerPrefs() {
            if (playerPrefsData != null)
            {
                PlayerPrefsManager.SendLocalPrefsToServer(playerPrefsData.playerPrefs);
                playerPrefsData = null;
            }
            GameController.Instance.removeBlurOnWindow();
            gameObject.SetActive(false);
            PlayerPrefsManager.EnableSend();
        }

        public void ServerPlayerPrefs() {
            if (playerPrefsData != null)
            {
                PlayerPrefsManager.SetLocalPrefs(playerPrefsData.playerPrefs);
                playerPrefsData = null;
            }
            GameController.Instance.removeBlurOnWindow();
            gameObject.SetActive(false);
            PlayerPrefsManager.EnableSend();

            // Reload runs only after the prefs are written and sending is enabled again.
            PlayfabManager.Instance.Reload();
        }
    }
}
