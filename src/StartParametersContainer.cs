/*
 * Loads numeric start parameters from column 2 of "starting_parameters" and exposes each one by
 * its fixed row position. Every static accessor reads the singleton's list, so GetInstance and
 * Load must both have run before any of them is called.
 */
using System.Collections.Generic;
using System.Globalization;

public class StartParametersContainer : ContentContainer
{
    static StartParametersContainer instance;
    List<float> startParameters;

    /// <summary>
    /// Protected rather than private, so derived classes can call this constructor.
    /// </summary>
    protected StartParametersContainer() : base()
    {
        contentName = "starting_parameters";
        startParameters = new List<float>();
    }

    public static StartParametersContainer GetInstance
    {
        get
        {
            if(instance == null)
            {
                instance = new StartParametersContainer();
            }
            return instance;
        }
    }

    protected override void LoadContent(string[] count, string[] lines)
    {
        for(int i=1;i<lines.Length;i++)
        {
            string[] values = lines[i].Split('\t');
            // Each data row adds one value, so list index n is the n-th data row.
            float v = float.Parse(values[2], CultureInfo.InvariantCulture);
            startParameters.Add(v);
        }
    }

    #region Methods
    private static float achievementPreformanceBonus = -1;
    /// <summary>
    /// Turns the percentage at index 14 into a fraction, so 15 becomes 0.15. The static field is
    /// overwritten on every read.
    /// </summary>
    public static float AchievementPreformancebonus
    {
        get
        {
            float result = instance.startParameters[14];
            achievementPreformanceBonus = result * 0.01f;

            return achievementPreformanceBonus;
        }
    }

    /// <summary>
    /// Indexes 0 to 3 hold the starting currency amounts, widened to double for BigNumber.
    /// </summary>
    protected static BigNumber GetStartSoftCurrencyData()
    {
        return new BigNumber((double)instance.startParameters[0]);
    }

    protected static BigNumber GetStartPremiumCurrencyData()
    {
        return new BigNumber((double)instance.startParameters[1]);
    }

    protected static BigNumber GetStartAscendCurrencyData()
    {
        return new BigNumber((double)instance.startParameters[2]);
    }

    protected static BigNumber GetStartCollectCurrencyData()
    {
        return new BigNumber((double)instance.startParameters[3]);
    }

    /// <summary>
    /// Indexes 4 to 12 are returned as raw floats.
    /// </summary>
    protected static float GetGearChangeUpPerTapData()
    {
        return instance.startParameters[4];
    }

    protected static float GetGearChangeDownPerSecondData()
    {
        return instance.startParameters[5];
    }

    protected static float CriticalNitroChance()
    {
        return instance.startParameters[6];
    }

    protected static float GetCriticalNitroValueData()
    {
        return instance.startParameters[7];
    }

    protected static float GetCriticalNitroValueMaxData()
    {
        return instance.startParameters[8];
    }

    protected static float GetCriticalNitroValueLossPerSecondData()
    {
        return instance.startParameters[9];
    }

    protected static float ChanceForGoldForOpponentMultiplierData()
    {
        return instance.startParameters[10];
    }

    protected static float TournamentAscendMultiplierData()
    {
        return instance.startParameters[11];
    }

    protected static float GrandPrixAscendMultiplierData()
    {
        return instance.startParameters[12];
    }

    public static BigNumber ChangeCarPremiumCost()
    {
        return new BigNumber((double)instance.startParameters[13]);
    }

    /// <summary>
    /// Reads index 16.
    /// </summary>
    public static BigNumber GetAdCollectorCoins()
    {
        return new BigNumber((double)instance.startParameters[16]);
    }
    #endregion
}
