/*
 * Lazily created singleton holding the garage blueprint count in an ObscuredInt. The count is
 * loaded from player prefs in the constructor and saved after each AddBlueprints. GetLevel maps
 * the count to a level using the thresholds in GarageLevelsContainer.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class GarageManager
{
    private static GarageManager instance;
    const string blueprintsLabel = "GarageBlueprints";
    ObscuredInt garageBlueprints;
    private GarageManager()
    {
        Load();
    }

    public static GarageManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GarageManager();
            }
            return instance;
        }
    }

    public int GrageBlueprints
    {
        get
        {
            return garageBlueprints;
        }
    }

    public void AddBlueprints(int value)
    {
        garageBlueprints += value;
        Save();
    }

    void Save()
    {
        PlayerPrefsController.SetInt(blueprintsLabel, garageBlueprints);
    }

    public void Load()
    {
        garageBlueprints = PlayerPrefsController.GetInt(blueprintsLabel, 0);
    }

    /// <summary>
    /// Returns the first level whose requirement is not met, capped at maxLevel. Example:
    /// thresholds 10, 30 and 60 with max 3 and 35 blueprints give level 2. A maxLevel of 0 or less
    /// gives 0.
    /// </summary>
    public int GetLevel()
    {
        int maxLevel = GarageLevelsContainer.Instance.GetMaxLevel();
        int level = 0;

        for (; level < maxLevel; level++)
        {
            if (garageBlueprints < GarageLevelsContainer.Instance.GetRequiredBlueprints(level))
            {
                break;
            }
        }

        return level;
    }

}
