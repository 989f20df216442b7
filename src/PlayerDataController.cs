using System;
using UnityEngine;
#if UNITY_IOS
using Unity.Notifications.iOS;
#endif


public class PlayerDataController
{
    private const string notifKey = "NotificationsOnOff";
    private const string ascendTimeLabel = "LastTimeAscend";
    static int tapCount = 0;
    static int defeatedOpponents;
    static int defeatedBosses;
    static int skillUsedCount;
    static int maxCards;
    static int maxUniqueCards;
    static int ascendsCount;
    static int maxGP;
    static int maxTournament;
    static int maxRace;
    static float nitroTimeCount;
    static DateTime startTime;
    static int totalBoostCount;
    static bool ascendTimeLoad;
    static DateTime ascendTime;
    static int trophyCount;
    public static DateTime purchaseTime;
    public static DateTime starterPackPurchaseTime;

    public static int TrophyCount
    {
        get
        {
            if (trophyCount == 0)
            {
                trophyCount = PlayerPrefsController.GetInt("TrophyCount", 0);
            }
            return trophyCount;
        }
        set
        {
            trophyCount = value;
            PlayerPrefsController.SetInt("TrophyCount", trophyCount);
        }
    }

    public static DateTime AscendTime
    {
        get
        {
            if (!ascendTimeLoad)
            {
                string date = PlayerPrefsController.GetString( ascendTimeLabel, string.Empty);
                if (string.IsNullOrEmpty(date))
                {
                    ascendTime = DateTime.MinValue;
                }
                else
                {
                    ascendTime = DateTime.Parse(date);
                }
                ascendTimeLoad = true;
            }
            return ascendTime;
        }
    }

    public static int TotalBoostCount
    {
        get
        {
            if (totalBoostCount == 0)
            {
                LoadtotalBoostCount();
            }
            return totalBoostCount;
        }
        set
        {
            totalBoostCount = value;
            SaveTotalBoostCount();
        }
    }
    public static void SaveTotalBoostCount()
    {
        PlayerPrefsController.SetInt("TotalBoostCount", totalBoostCount);
    }

    public static void LoadtotalBoostCount()
    {
        totalBoostCount = PlayerPrefsController.GetInt("TotalBoostCount", 0);
    }



    public static void SetStartTime()
    {
        string date = PlayerPrefsController.GetString("StartDate", string.Empty);
        if (string.IsNullOrEmpty(date))
        {
            startTime = PlayfabManager.Instance.ServerTime;
            PlayerPrefsController.SetString("StartDate", startTime.ToString());
        }
        else
        {
            startTime = DateTime.Parse(date);
        }
    }

    public static void SubtractStartTime(float timeInSec)
    {
        startTime = startTime.AddSeconds(-timeInSec);
        PlayerPrefsController.SetString("StartDate", startTime.ToString());
    }

    public static DateTime GetStartTime()
    {
        SetStartTime();
        return startTime;
    }

    public static int DefeatedBosses
    {
        get
        {
            if (defeatedBosses == 0)
            {
                LoadDefeatedBosses();
            }
            return defeatedBosses;
        }
        set
        {
            defeatedBosses = value;
            SaveDefeatedBosses();
        }
    }

    public static void SaveDefeatedBosses()
    {
        PlayerPrefsController.SetInt("DefeatedBosses", defeatedBosses);
    }
    public static void LoadDefeatedBosses()
    {
        defeatedBosses = PlayerPrefsController.GetInt("DefeatedBosses", 0);
    }

    public static int MaxTournament
    {
        get
        {
            if (maxTournament == 0)
            {
                LoadMaxTournament();
            }
            return maxTournament;
        }
        set
        {
            maxTournament = value;
            SaveMaxTournament();
        }
    }

    public static void SaveMaxTournament()
    {
        PlayerPrefsController.SetInt("MaxTournament", maxTournament);
    }
    public static void LoadMaxTournament()
    {
        maxTournament = PlayerPrefsController.GetInt("MaxTournament", 0);
    }

    public static int MaxRace
    {
        get
        {
            if (maxRace == 0)
            {
                LoadMaxRace();
            }
            return maxRace;
        }
        set
        {
            maxRace = value;
            SaveMaxRace();
        }
    }

    public static void SaveMaxRace()
    {
        PlayerPrefsController.SetInt("MaxRace", maxRace);
    }
    public static void LoadMaxRace()
    {
        maxRace = PlayerPrefsController.GetInt("MaxRace", 0);
    }


    public static int TapCount
    {
        get
        {
            if (tapCount == 0)
            {
                LoadTapCount();
            }
            return tapCount;
        }
        set
        {
            tapCount = value;
            SaveTapCount();
        }
    }

    public static int DefeatedOpponents
    {
        get
        {
            if (defeatedOpponents == 0)
            {
                LoadDefeatedOpponents();
            }
            return defeatedOpponents;
        }
        set
        {
            defeatedOpponents = value;
            SaveDefeatedOpponents();
        }
    }

    public static int SkillUsedCount
    {
        get
        {
            if (skillUsedCount == 0)
            {
                LoadSkillUsedCount();
            }
            return skillUsedCount;
        }
        set
        {
            skillUsedCount = value;
            SaveSkillUsedCount();
        }
    }

    public static int MaxCards
    {
        get
        {
            if (maxCards == 0)
            {
                LoadMaxCards();
            }
            return maxCards;
        }
        set
        {
            maxCards = value;
            SaveMaxCards();
        }
    }

    public static int MaxUniqueCards
    {
        get
        {
            if (maxUniqueCards == 0)
            {
                LoadMaxUniqueCards();
            }
            return maxUniqueCards;
        }
        set
        {
            maxUniqueCards = value;
            SaveMaxUniqueCards();
        }
    }

    public static int AscendsCount
    {
        get
        {
            if (ascendsCount == 0)
            {
                LoadAscendsCount();
            }
            return ascendsCount;
        }
        set
        {
            ascendsCount = value;
            SaveAscendsCount();
            ascendTime = PlayfabManager.Instance.ServerTime;
            PlayerPrefsController.SetString(ascendTimeLabel, ascendTime.ToString());

        }
    }

    public static float NitroTimeCount
    {
        get
        {
            if (nitroTimeCount == 0)
            {
                LoadNitroTimeCount();
            }
            return nitroTimeCount;
        }
        set
        {
            nitroTimeCount = value;
            SaveNitroTimeCount();
        }
    }

    public static int MaxGP
    {
        get
        {
            if (maxGP == 0)
            {
                LoadMaxGP();
            }
            return maxGP;
        }
        set
        {
            maxGP = value;
            SaveMaxGP();
        }
    }

    public static void SaveMaxGP()
    {
        PlayerPrefsController.SetInt("MaxGP", maxGP);
    }
    public static void LoadMaxGP()
    {
        maxGP = PlayerPrefsController.GetInt("MaxGP", 0);
    }

    public static void SaveNitroTimeCount()
    {
        PlayerPrefsController.SetFloat("NitroTimeCount", nitroTimeCount);
    }
    public static void LoadNitroTimeCount()
    {
        nitroTimeCount = PlayerPrefsController.GetFloat("NitroTimeCount", 0);
    }

    public static void SaveAscendsCount()
    {
        PlayerPrefsController.SetInt("AscendsCount", ascendsCount);
    }
    public static void LoadAscendsCount()
    {
        ascendsCount = PlayerPrefsController.GetInt("AscendsCount", 0);
    }

    public static void SaveMaxUniqueCards()
    {
        PlayerPrefsController.SetInt("MaxUniqueCards", maxUniqueCards);
    }

    public static void LoadMaxUniqueCards()
    {
        maxUniqueCards = PlayerPrefsController.GetInt("MaxUniqueCards", 0);
    }

    public static void SaveMaxCards()
    {
        PlayerPrefsController.SetInt("MaxCards", maxCards);
    }

    public static void LoadMaxCards()
    {
        maxCards = PlayerPrefsController.GetInt("MaxCards", 0);
    }

    public static void SaveTapCount()
    {
        PlayerPrefsController.SetInt("TapCount", tapCount);
    }
    public static void LoadTapCount()
    {
        tapCount = PlayerPrefsController.GetInt("TapCount", 0);
    }

    public static void SaveDefeatedOpponents()
    {
        PlayerPrefsController.SetInt("DefeatedOpponents", defeatedOpponents);
    }
    public static void LoadDefeatedOpponents()
    {
        defeatedOpponents = PlayerPrefsController.GetInt("DefeatedOpponents", 0);
    }
    public static void SaveSkillUsedCount()
    {
        PlayerPrefsController.SetInt("SkillUsedCount", skillUsedCount);
    }
    public static void LoadSkillUsedCount()
    {
        skillUsedCount = PlayerPrefsController.GetInt("SkillUsedCount", 0);
    }

    public static void SaveGameModeEnum(GameModeEnum gameModeEnum)
    {
        PlayerPrefsController.SetInt("PlayerDataController.GameModeEnum", (int)gameModeEnum);
    }
    public static GameModeEnum LoadGameModeEnum(GameModeEnum defaultgameModeEnum)
    {
        return (GameModeEnum)PlayerPrefsController.GetInt("PlayerDataController.GameModeEnum", (int)defaultgameModeEnum);
    }

    public static bool IsNotificationsOn()
    {
        return PlayerPrefsController.GetBool(notifKey, true);
    }

    public static void SetNotificationsStatus(bool value)
    {
        PlayerPrefsController.SetBool(notifKey, value);
    }

    public static void Load()
    {
        LoadMaxGP();
        LoadNitroTimeCount();
        LoadAscendsCount();
        LoadMaxUniqueCards();
        LoadMaxCards();
        LoadTapCount();
        LoadDefeatedOpponents();
        LoadSkillUsedCount();
    }
}
